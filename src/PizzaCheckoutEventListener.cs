/*
 * Runs a chat-style checkout terminal made of numbered Text lines named PizzaTextLine plus an
 * index, and a keyboard input line. The message coroutines raise local boolean 7 while they run,
 * wait between lines and pass text to DisplayLine, which writes at currentLine and scrolls once
 * the last line is filled. System text is looked up by the name of a scene object holding a
 * dialogue option whose first action is speech. It is translated when a non-default language is
 * active.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using AC;
using System.Text.RegularExpressions;
using System;

public class PizzaCheckoutEventListener : MonoBehaviour
{
    /// <summary>
    /// Index of the next display line; it stays at most numberOfLines-1, and ClearScreen resets it
    /// to 0.
    /// </summary>
    public int currentLine = 0;
    public int numberOfLines = 13;
    public string npcName = "";
    
    public Color systemColor = Color.gray;
    public Color playerColor = Color.yellow;
    public Color npcColor = Color.yellow;
    public ActionList StartTypingSFXActionlist;
    public ActionList MessageSentSFXActionlist;
    public ActionList MessageReceivedSFXActionlist;
    public void ClearScreen()
    {
        // Lines are cleared by tag rather than by name, so every tagged Text is emptied.
        GameObject[] lineObjects = GameObject.FindGameObjectsWithTag("PizzaCheckoutTextLine");
        foreach(GameObject lineObject in lineObjects)
        {
            ((Text)lineObject.transform.GetComponent("Text")).text = "";
        }

        ClearKeyboardBuffer();
        currentLine = 0;
    }
    public void ClearKeyboardBuffer()
    {
        GameObject keyboardBuffer = GameObject.Find("PizzaKeyboardTextInput");

        ((Text)keyboardBuffer.transform.GetComponent("Text")).text = "";
    }
    public IEnumerator TypeIntroMessage(int isOnline)
    {
        // The flag stays raised until both lines have been shown, two seconds later.
        freezeDialogue();
            yield return new WaitForSeconds(1f);
            TypeSystemLine("PizzaTerminal0ThankYouForYourOrderDialogueLine");
            yield return new WaitForSeconds(1f);
            TypeSystemLine("PizzaTerminal1PleaseSelectYourDeliveryDialogueLine");
        unfreezeDialogue();
    }
    public IEnumerator TypeThankYouMessage()
    {
        freezeDialogue();

        yield return new WaitForSeconds(1.5f);
        TypeSystemLine("PizzaTerminal2CreditCardDialogueLine");
        yield return new WaitForSeconds(1f);
        TypeSystemLine("PizzaTerminal3SuccessDialogueLine");
        yield return new WaitForSeconds(1f);

        // The pizza name is read in the active language; the stored address is then replaced by a
        // translated line, chosen by global boolean 10.
        String pizza = LocalVariables.GetStringValue(19, Options.GetLanguage());
        String address = LocalVariables.GetStringValue(20);

        if(GlobalVariables.GetBooleanValue(10))
        {
            address = GetTextString("PizzaTerminalAddressDowntown");
        }
        else
        {
            address = GetTextString("PizzaTerminalAddressHome");
        }


        string pizzaChoiceText = GetTextString("PizzaTerminal4PizzaChoiceDialogueLine");
        // as_is is true because the text is already resolved; otherwise it would be treated as an
        // object name.
        TypeSystemLine(pizzaChoiceText+" " + pizza, true);
        string addressText = GetTextString("PizzaTerminal5DeliveryAddressDialogueLine");
        TypeSystemLine(addressText +" "+ address, true);
        yield return new WaitForSeconds(3f);

        TypeSystemLine("PizzaTerminal6ADeliveryDroneDialogueLine");
        yield return new WaitForSeconds(3f);

        unfreezeDialogue();

    }
    
    public IEnumerator TypeOrderAlreadyPlacedMessage()
    {

        freezeDialogue();

        yield return new WaitForSeconds(1f);
        TypeSystemLine("PizzaTerminal7ErrorYouAlreadyDialogueLine");
        yield return new WaitForSeconds(2f);
        TypeSystemLine("PizzaTerminal8ErrorYouAlreadyDialogueLine");
        TypeSystemLine("PizzaTerminal9ErrorYouAlreadyDialogueLine");
        yield return new WaitForSeconds(1f);

        // Both values come straight from local variables 19 and 20, without the language argument
        // or the address override used in TypeThankYouMessage.
        string pizza = LocalVariables.GetStringValue(19);
        string address = LocalVariables.GetStringValue(20);

        string pizzaChoiceText = GetTextString("PizzaTerminal4PizzaChoiceDialogueLine");
        TypeSystemLine(pizzaChoiceText +" "+ pizza, true);
        string addressText = GetTextString("PizzaTerminal5DeliveryAddressDialogueLine");
        TypeSystemLine(addressText +" "+ address, true);

        yield return new WaitForSeconds(3.05f);

        unfreezeDialogue();
    }

    public void TypeSystemLine(string line, bool as_is=false)
    {
        // Unless as_is is set, line is an object name; a failed lookup returns an empty string,
        // which still shows as one blank line.
        if(!as_is)
        {
            line = GetTextString(line);
        }
        // Each newline starts a new display line and plays the received sound once per part, e.g.
        // "A\nB" fills two lines and plays it twice.
        string[] parts = Regex.Split(line, "\n");
        foreach (string part in parts)
        {
            if(MessageReceivedSFXActionlist != null)
            {
                MessageReceivedSFXActionlist.Interact();
            }

            DisplayLine(part, PickColor("system"));
        }
    }
    public void TypePlayerLine(string line)
    { 
        DisplayLine(line, PickColor("player"));
    }
    /// <summary>
    /// Splits the NPC text on '#' and shows each part, prefixed with npcName, after a delay of 0.15
    /// s per character, e.g. a 20-character part appears after 3 s.
    /// </summary>
    public IEnumerator TypeNpcLine(int lineId)
    {
        freezeDialogue();
        
        string npcLineText = npcLines(lineId);
        string[] line_array = npcLineText.Split(new char[]{'#'});
        for(int x=0;x<line_array.Length;x++)
        {
            String line = line_array[x];

            yield return new WaitForSeconds(0.15f*line.Length);

            DisplayLine(npcName+""+line, PickColor("npc"));
        }

        unfreezeDialogue();
    }
    /// <summary>
    /// For each '#'-separated part, restarts the Typewriter by disabling and re-enabling it, polls
    /// every 0.05 s until it reports finished, then moves the text into the display as a player
    /// line.
    /// </summary>
    public IEnumerator KeyboardType(int lineId)
    {
        freezeDialogue();
        String line_text = playerLines(lineId);
        string[] line_array = line_text.Split(new char[]{'#'});
        for(int x=0;x<line_array.Length;x++)
        {
            String line = line_array[x];

            GameObject inputLine = GameObject.Find("PizzaKeyboardTextInput");
            inputLine.transform.GetComponent<Typewriter>().enabled = false;
            ((Text)inputLine.transform.GetComponent("Text")).text = line;
            

            // Local boolean 22 is true only while the typing animation runs.
            LocalVariables.SetBooleanValue(22, true);
            StartTypingSFXActionlist.Interact();
            inputLine.transform.GetComponent<Typewriter>().enabled = true;
            while(!inputLine.transform.GetComponent<Typewriter>().hasFinished) { yield return new WaitForSeconds(0.05f); }
            LocalVariables.SetBooleanValue(22, false);

            TypePlayerLine(line);
        }
        unfreezeDialogue();

    }
    public void freezeDialogue()
    {
        LocalVariables.SetBooleanValue(7, true);
    }
    public void unfreezeDialogue()
    {
        LocalVariables.SetBooleanValue(7, false);
    }
    public void DisplayLine(string line, Color color)
    {
        // Any written line empties the keyboard input, so typed text moves into the log.
        ClearKeyboardBuffer();
        GameObject displayedLine = GameObject.Find("PizzaTextLine"+currentLine);
        Text lineText = (Text)displayedLine.transform.GetComponent("Text");
        lineText.color = color;
        lineText.text = line;

        // Once currentLine reaches numberOfLines-1 it stops advancing, and ScrollScreen runs after
        // each write.
        if(currentLine < (numberOfLines-1))
        {
            currentLine++;
            
        }
        else
        {

            ScrollScreen();
        }
    }
    public Color PickColor(string type)
    {
        Color selectedColor = systemColor;
        switch(type)
        {
            // Unknown type strings fall through to the system colour.
            default:
            case "system": selectedColor = systemColor; break;
            case "player": selectedColor = playerColor; break;
            case "npc": selectedColor = npcColor; break;
        }
        return selectedColor;
    }
    public void ScrollScreen()
    {
        Text nextLineText;
        // Copies text and colour from line i+1 into line i for i up to numberOfLines-1, so an
        // object named PizzaTextLine with index numberOfLines is read as the source of the last
        // line.
        for(int i = 0; i < numberOfLines; i++)
        {
            GameObject displayedLine = GameObject.Find("PizzaTextLine"+i);
            GameObject displayedLine_Next = GameObject.Find("PizzaTextLine"+(i+1));
            nextLineText = (Text)displayedLine_Next.transform.GetComponent("Text");
           Text displayedLine_text = (Text)displayedLine.transform.GetComponent("Text");
            displayedLine_text.text = nextLineText.text;
            displayedLine_text.color = nextLineText.color;
        }

        
    }

    public string npcLines(int lineId)
    {
        return "No NPC lines defined";
    }
    public string playerLines(int lineId)
    {
        string[] addressLineNames = new string[] 
            { 
                "PizzaTerminalAddressHome", 
                "PizzaTerminalAddressDowntown"

            };

        // lineId 0 selects the home address line and 1 the downtown line.
        if(addressLineNames[lineId].Length > 0)
            return TranslationTools.GetTextString(addressLineNames[lineId]);
        else
            return "Player: undefined line";

    }

    private string GetTextString(string DialogueLineName)
    {
        
        // A missing object, an empty action list or a first action that is not speech all throw
        // inside this block; the message is logged and an empty string is returned.
        try
            {
            GameObject DialogueOptionObj = GameObject.Find(DialogueLineName);

            if(DialogueOptionObj == null )
            {
                throw new System.Exception("[PizzaCheckoutEventListener] Dialogue option obj "+DialogueLineName+"not found");
            }
            DialogueOption dialogueOption = DialogueOptionObj.transform.GetComponent<DialogueOption>();
            List<AC.Action> actions = dialogueOption.GetActions();

            if(actions[0]==null)
            {
                 throw new System.Exception("[PizzaCheckoutEventListener] Dialogue option obj "+DialogueLineName+"is empty!");
            }

            ActionSpeech actionSpeech = (ActionSpeech)actions[0];
    
           
                
            var message= actionSpeech.GetTranslatableString(0);
            
            // Get active language (0 is default language)
            int lineID = actionSpeech.lineID;
            int activeLanguage = Options.GetLanguage();
            // Language 0 is the default text, so only higher indexes are looked up in the runtime
            // translations by the speech line's ID.
            if (activeLanguage > 0)
            {
                message = KickStarter.runtimeLanguages.GetTranslation(message, lineID, activeLanguage);
            } 

            return message;

        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
            return "";
        }

    }
}
