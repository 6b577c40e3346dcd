/*
 * Drives a scrolling text chat built from numbered TextLine objects: system, player and NPC
 * messages are turned into translated strings, split on newlines and written one part per row in a
 * per-speaker color. Coroutines pace the conversation with timed waits, setting local boolean 7
 * while they run and clearing it when they finish. DisplayLine fills rows from the top and, once
 * the last row is reached, ScrollScreen shifts everything up. Player lines are first shown in the
 * KeyboardTextInput object while its Typewriter runs, then posted to the chat.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using AC;

public class ChatEventListener : MonoBehaviour
{

    /// <summary>
    /// Speaker prefix in the form "&lt;Name&gt; ", set by npcLines and put in front of each NPC
    /// line; it keeps its value between calls.
    /// </summary>
    public string npcName = "";
    /// <summary>
    /// Row index DisplayLine writes to next; it climbs from 0 to numberOfLines - 1 and then stays
    /// there while the screen scrolls.
    /// </summary>
    public int currentLine = 0;
    /// <summary>
    /// Number of chat rows; with 13, rows TextLine0 to TextLine12 are filled before scrolling
    /// starts.
    /// </summary>
    public int numberOfLines = 13;
    public Color systemColor = Color.gray;
    public Color playerColor = Color.magenta;
    public Color npcColor = Color.yellow;
    public ActionList StartTypingSFXActionlist;
    public ActionList MessageSentSFXActionlist;
    public ActionList MessageReceivedSFXActionlist;
    

    /// <summary>
    /// Empties every object tagged ChatTextLine and the keyboard buffer and restarts writing at the
    /// top row; row colors are left as they were.
    /// </summary>
    public void ClearScreen()
    {
        foreach (GameObject line in GameObject.FindGameObjectsWithTag("ChatTextLine"))
        {
            ((Text)line.transform.GetComponent("Text")).text = "";
        }
        ClearKeyboardBuffer();
        currentLine = 0;
    }

    public void ClearKeyboardBuffer()
    {
        ((Text)GameObject.Find("KeyboardTextInput").transform.GetComponent("Text")).text = "";
    }

    /// <summary>
    /// Plays the opening sequence over about 6.6 seconds of waits (1 + 0.6 + 2 + 1 + 1 + 1): a
    /// start line, one of nine random greetings, a status check, then two lines for online or
    /// offline. Only an isOnline value of 1 counts as online; any other value, such as 0 or 2,
    /// gives the offline lines.
    /// </summary>
    public IEnumerator TypeIntroMessage(int isOnline)
    {
        freezeDialogue();
        yield return new WaitForSeconds(1f);
        TypeSystemLine("TerminalIntroInitChatSystem");
        yield return new WaitForSeconds(0.6f);
        // Random.Range with int arguments excludes the upper bound, so this gives 0 to 8.
        switch (Random.Range(0, 9))
        {
            case 0:
                TypeSystemLine("TerminalIntroRandomIntroDialogueOption0");
                break;
            case 1:
                TypeSystemLine("TerminalIntroRandomIntroDialogueOption1");
                break;
            case 2:
                TypeSystemLine("TerminalIntroRandomIntroDialogueOption2");
                break;
            case 3:
                TypeSystemLine("TerminalIntroRandomIntroDialogueOption3");
                break;
            case 4:
                TypeSystemLine("TerminalIntroRandomIntroDialogueOption4");
                break;
            case 5:
                TypeSystemLine("TerminalIntroRandomIntroDialogueOption5");
                break;
            case 6:
                TypeSystemLine("TerminalIntroRandomIntroDialogueOption6");
                break;
            case 7:
                TypeSystemLine("TerminalIntroRandomIntroDialogueOption7");
                break;
            case 8:
                TypeSystemLine("TerminalIntroRandomIntroDialogueOption8");
                break;
        }
        yield return new WaitForSeconds(2f);
        TypeSystemLine("TerminalIntroCheckingForPartnerStatus");
        yield return new WaitForSeconds(1f);
        if (isOnline == 1)
        {
            TypeSystemLine("TerminalIntroYourPartnerIsOnline");
            yield return new WaitForSeconds(1f);
            TypeSystemLine("TerminalIntroHaveAniceChat");
            yield return new WaitForSeconds(1f);
        }
        else
        {
            TypeSystemLine("TerminalIntroYourPartnerIsOffline");
            yield return new WaitForSeconds(1f);
            TypeSystemLine("TerminalIntroTryAgainLater");
            yield return new WaitForSeconds(1f);
        }
        unfreezeDialogue();
    }
    /// <summary>
    /// Posts the disconnect notice and keeps local boolean 7 set for about 0.1 seconds before
    /// clearing it.
    /// </summary>
    public IEnumerator TypeDisconnectedMessage() {
        freezeDialogue();
        TypeSystemLine("TerminalIntroPartnerDisconnected");
        
        yield return new WaitForSeconds(0.1f);
        unfreezeDialogue();
    }

    /// <summary>
    /// Posts a player line prefixed with the translated player name, in playerColor, and plays the
    /// sent sound; DisplayLine empties the keyboard buffer first.
    /// </summary>
    public void TypePlayerLine(string line)
    {
        string playerName = "<"+TranslationTools.GetTextString("NpcNameJay")+"> ";
        DisplayLine(playerName + line, PickColor("player"));
        MessageSentSFXActionlist.Interact();
    }

    /// <summary>
    /// Shows each newline-separated part of an NPC message after waiting 0.11 seconds per
    /// character, so a 20-character part waits 2.2 seconds. npcLines runs first because it sets the
    /// npcName prefix used below.
    /// </summary>
    public IEnumerator TypeNpcLine(int lineId)
    {
        freezeDialogue();
        string npcDialogueLines = npcLines(lineId);
        // Splitting on newline means a message that ends in a newline also gives an empty last
        // part, which is posted at once as a row holding only the prefix.
        string[] line_array = System.Text.RegularExpressions.Regex.Split(npcDialogueLines, "\n");

            for (int i = 0; i < line_array.Length; i++)
            {
                string line = line_array[i];
                yield return new WaitForSeconds(0.11f * line.Length);
                MessageReceivedSFXActionlist.Interact();
                DisplayLine(npcName+line, PickColor("npc"));
            }
            unfreezeDialogue();
    }

    /// <summary>
    /// Types each newline-separated part of a player message in turn: the part goes into
    /// KeyboardTextInput, local boolean 22 is set, and the coroutine waits for the Typewriter to
    /// report hasFinished before posting the part to the chat.
    /// </summary>
    public IEnumerator KeyboardType(int lineId)
    {
        freezeDialogue();
        string playerDialogueLines = playerLines(lineId);
        string[] line_array = System.Text.RegularExpressions.Regex.Split(playerDialogueLines, "\n");
        for (int i = 0; i < line_array.Length; i++)
        {
            string line = line_array[i];
            GameObject inputLine = GameObject.Find("KeyboardTextInput");
            // Disabling the Typewriter before writing the text and enabling it again after means
            // it is re-enabled with the new text already in the field.
            inputLine.transform.GetComponent<Typewriter>().enabled = false;
            ((Text)inputLine.transform.GetComponent("Text")).text = line;
            LocalVariables.SetBooleanValue(22, true);
            StartTypingSFXActionlist.Interact();
            inputLine.transform.GetComponent<Typewriter>().enabled = true;
            // Polled every 0.05 seconds; while hasFinished stays false the coroutine does not move
            // on, and local booleans 22 and 7 stay set.
            while (!inputLine.transform.GetComponent<Typewriter>().hasFinished)
            {
                yield return new WaitForSeconds(0.05f);
            }
            LocalVariables.SetBooleanValue(22, false);
            TypePlayerLine(line);
        }
        unfreezeDialogue();
    }

    /// <summary>
    /// Local boolean 7 marks that a chat coroutine is running; each coroutine here sets it on entry
    /// and clears it when done.
    /// </summary>
    public void freezeDialogue()
    {
        LocalVariables.SetBooleanValue(7, true);
    }

    public void unfreezeDialogue()
    {
        LocalVariables.SetBooleanValue(7, false);
    }

    /// <summary>
    /// Writes text and color to TextLine{currentLine} after emptying the keyboard buffer. With
    /// numberOfLines 13, writes at rows 0 to 11 advance currentLine; a write at row 12 keeps
    /// currentLine at 12 and scrolls, so that text moves to row 11 and the next write lands on row
    /// 12 again.
    /// </summary>
    public void DisplayLine(string line, Color color)
    {
        ClearKeyboardBuffer();
        Text textline = (Text)GameObject.Find("TextLine" + currentLine.ToString()).transform.GetComponent("Text");
        textline.color = color;
        textline.text = line;
        if (currentLine < (numberOfLines - 1))
        {
            currentLine += 1;
        }
        else
        {
            ScrollScreen();
        }
    }

    /// <summary>
    /// Maps "player" and "npc" to their colors; "system" and any other string give systemColor.
    /// </summary>
    public Color PickColor(string type)
    {
        Color color = systemColor;
        switch (type)
        {
            case "player":
                color = playerColor;
                break;
            case "npc":
                color = npcColor;
                break;
            case "system":
                color = systemColor;
                break;
        }
        return color;
    }

    /// <summary>
    /// Each row i takes the text and color of row i + 1, for i from 0 to numberOfLines - 1, so row
    /// 0's old content is dropped and every line moves up one; the last row takes its content from
    /// TextLine{numberOfLines}.
    /// </summary>
    public void ScrollScreen()
    {
        for (int i = 0; i < numberOfLines; ++i)
        {
            {
                //arguments done individually for debug purposes
                int linetoScroll = i;
                int sourceLine = i + 1;
                GameObject targetGameObject = GameObject.Find("TextLine" + linetoScroll.ToString());
                Text sourceText = (Text)GameObject.Find("TextLine" + sourceLine.ToString()).transform.GetComponent("Text");
                Text targetText = (Text)targetGameObject.transform.GetComponent("Text");
                targetText.text = sourceText.text;
                targetText.color = sourceText.color;
            }
        }
    }
    /// <summary>
    /// Fills a 50-slot table of translation keys by line id, sets npcName from the id's range, and
    /// returns the translated key. Ids 0-26 use NpcNameSam, 27 NpcNameNaty, 28-31 NpcNameMax, 32-35
    /// NpcNameJim and 36 NpcNameMyo; any other id, such as 37 or 38, leaves npcName as the previous
    /// call set it.
    /// </summary>
    public string npcLines(int lineId)
    {
        string[] lines = new string[50];
        lines[0] = "NPCSamHiThereDialogueLine";
        lines[1] = "NPCSamNotMuchImAtWorkDialogueLine";
        lines[2] = "NPCSamInADesignerDrugstoreDialogueLine";
        lines[3] = "NPCSamIJustHadToDealWithOneTodayDialogueLine";
        lines[4] = "NPCSamNoItsJustMyWorkIDontLikeDialogueLine";
        lines[5] = "NPCSamSorryButIReallyHaveToGoNowDialogueLine";
        lines[6] = "NPCSamYeahSometimesDialogueLine";
        lines[7] = "NPCSamImNotSureIwantToTellYouThisNowDialogueLine";
        lines[8] = "NPCSamSorryButIHaveToGoNowDialogueLine";
        lines[9] = "NPCSamIWasJustCheckingYourProfileDialogueLine";
        lines[10] = "NPCSamYesIAmButIDontWantToTalkAboutMyWorkDialogueLine";
        lines[11] = "NPCSamImSorryToHearDialogueLine";
        lines[12] = "NPCSamNoImMarriedDialogueLine";
        lines[13] = "NPCSamIGuessYoureRightDialogueLine";
        lines[14] = "NPCSamMyBossIsMyWifeDialogueLine";
        lines[15] = "NPCSamYesSheIsDialogueLine";
        lines[16] = "NPCSamDubstepDialogueLine";
        lines[17] = "NPCSamThatsNotFunnyDialogueLine";
        lines[18] = "NPCSamNevermindDialogueLine";
        lines[19] = "NPCSamWhyNotDialogueLine";
        lines[20] = "NPCSamDefinitelyDialogueLine";
        lines[21] = "NPCSamINeedToDoThisDialogueLine";
        lines[22] = "NPCSamICantWaitToMeetYouDialogueLine";
        lines[23] = "NPCSamIDontCareTooDialogueLine";
        lines[24] = "NPCSamMeetAtMyHomeAddressDialogueLine";
        lines[25] = "NPCSamTomorrowAt11DialogueLine";
        lines[26] = "NPCSamSorryICantTalkNowDialogueLine";
        lines[27] = "NPCNathyHelloImNathyDialogueLine";
        lines[37] = "NPCNathyIsThatYourRealNameDialogueLine";
        lines[38] = "NPCNathyISeeTellMeMoureAboutYourselfDialogueLine";
        lines[28] = "NPCMaxHelloSweetHeartDialogueLine";
        lines[29] = "NPCMaxYesMyBodyIsTheBestWorkDialogueLine";
        lines[30] = "NPCMaxAtMyGrandmothersHouseDialogueLine";
        lines[31] = "NPCMaxHeyILostMyNumberDialogueLine";
        lines[32] = "NPCJimHiJayDialogueLine";
        lines[33] = "NPCJimWhatNathanWhatAreYouDoingDialogueLine";
        lines[34] = "NPCJimAhahahSureDialogueLine";
        lines[35] = "NPCJimOfCourseCheersDialogueLine";
        lines[36] = "NPCMyoGoodMorningHandsomeDialogueLine";

        if (lineId <= 26)
        {
            npcName = "<"+TranslationTools.GetTextString("NpcNameSam")+"> ";
        }
        if (lineId == 27)
        {
            npcName = "<"+TranslationTools.GetTextString("NpcNameNaty")+"> ";
        }
        if (lineId > 27 && lineId <= 31)
        {
            npcName = "<"+TranslationTools.GetTextString("NpcNameMax")+"> ";
        }
        if (lineId > 31 && lineId <= 35)
        {
            npcName = "<"+TranslationTools.GetTextString("NpcNameJim")+"> ";

        }
        if (lineId == 36)
        {
            npcName = "<"+TranslationTools.GetTextString("NpcNameMyo")+"> ";

        }
       
        // Slots that are never assigned are null, so ids 39 to 49 return the fixed fallback text
        // instead of a translation.
        if (!string.IsNullOrEmpty(lines[lineId]))
        {
           return TranslationTools.GetTextString(lines[lineId]);
        }
        else
        {
            return "Npc: undefined line";
        }
    }


    /// <summary>
    /// Same lookup as npcLines for the player's dialogue options, without a speaker prefix; slots
    /// 0-44 are all filled, and an unassigned slot such as 45 returns the fallback text.
    /// </summary>
    public string playerLines(int lineId)
    {
        string[] lines = new string[50];
        lines[0] = "PlayerSamConv0HiDialogueOption";
        lines[1] = "PlayerSamConv1WhatsupDialogueOption";
        lines[2] = "PlayerSamConv2WhereDoYouWorkDialogueOption";
        lines[3] = "PlayerSamConv3SoYouDealWithAVRJunkiesDialogueOption";
        lines[4] = "PlayerSamConv4SorryButIDontReallyKnowMuchAboutThisDialogueOption";
        lines[5] = "PlayerSamConv5AreYouIntoThisKindOfStuffDialogueOption";
        lines[6] = "PlayerSamConv6IsItADangerousWorkDialogueOption";
        lines[7] = "PlayerSamConv7WeirdEverydayJobDialogueOption";
        lines[8] = "PlayerSamConv8MaybeICouldJoinYouNowDialogueOption";
        lines[9] = "PlayerSamConv9OkLetsTalkAboutSomethingElseDialogueOption";
        lines[10] = "PlayerSamConv10IWouldLoveToGiveItAtryDialogueOption";
        lines[11] = "PlayerSamConv11HeyButYouAreStillOnlineDialogueOption";
        lines[12] = "PlayerSamConv12ImSorryIVeJustCreatedMyProfileDialogueOption";
        lines[13] = "PlayerSamConv13YesIHadABandButNowItsOverDialogueOption";
        lines[14] = "PlayerSamConv14YesIHadABandWhatKindOfMusicDoYouListenToDialogueOption";
        lines[15] = "PlayerSamConv15SeriouslyITWasAlreadyDeadIn2013DialogueOption";
        lines[16] = "PlayerSamConv16IAmSorryAboutTheDubstepJokeDialogueOption";
        lines[17] = "PlayerSamConv17IWasAboutToSayDialogueOption";
        lines[18] = "PlayerSamConv18LetsMakeAGoodUseOfThisSiteDialogueOption";
        lines[19] = "PlayerSamConv19ListenIWasThinkingMaybeYouWantDialogueOption";
        lines[20] = "PlayerSamConv20DoYouWantToMeetDialogueOption";
        lines[21] = "PlayerSamConv21AreYouSureArentYouMarriedDialogueOption";
        lines[22] = "PlayerSamConv22IHaveTheFeelingDialogueOption";
        lines[23] = "PlayerSamConv23WhereDoYouWantToMeetDialogueOption";
        lines[24] = "PlayerSamConv24WhyAreYouSingleDialogueOption";
        lines[25] = "PlayerSamConv25HowCanYouFeelItDialogueOption";
        lines[26] = "PlayerSamConv26IGuessThatsWhyWeAreOnThisDialogueOption";
        lines[27] = "PlayerSamConv27GeezSheMustBeVeryBossyDialogueOption";
        lines[28] = "PlayerSamConv28OkMeetThereTomorrow";
        lines[29] = "PlayerSamConv29IDontRememberWhereWeHaveToMeet";
        lines[30] = "PlayerSamConv30IHaveTheFeelingThisisWrongButIDontCare";

        lines[31] = "PlayerNatyConv0HelloDialogueOption";
        lines[42] = "PlayerNatyConv0ImNathanDialogueOption";
        lines[43] = "PlayerNatyConv0YesNotReallyDialogueOption";
        lines[44] = "PlayerNatyConv0SorryIHaveToGoDialogueOption";

        lines[32] = "PlayerMaxConv0HelloDialogueOption";
        lines[33] = "PlayerMaxConv1NiceAbsDialogueOption";
        lines[34] = "PlayerMaxConv2WhereDiDyouTakeDialogueOption";

        lines[35] = "PlayerJimConv0HeyJimDialogueOption";
        lines[36] = "PlayerJimConv1ItsMeNathanDialogueOption";
        lines[37] = "PlayerJimConv2NathanAskedToCheckDialogueOption";
        lines[38] = "PlayerJimConv3IBorrowedTheCardDialogueOption";
        lines[39] = "PlayerJimConv4IHaveToGoDialogueOption";

        lines[40] = "PlayerMyoConv0HiDialogueLine";
        lines[41] = "PlayerMyoConv1AreYouInterestedDialogueLine";
        
        
        if (!string.IsNullOrEmpty(lines[lineId]))
        {
            return TranslationTools.GetTextString(lines[lineId]);
        }
            else
            {
            return "Player: undefined line";
        }
    }

    /// <summary>
    /// Translates a key and posts each newline-separated part in systemColor with no prefix and no
    /// delay; unlike the NPC path, the received sound is skipped when its action list is
    /// unassigned.
    /// </summary>
    public void TypeSystemLine(string dialogueOptionName)
    {
        string systemMessage = TranslationTools.GetTextString(dialogueOptionName);
        string[] linesToProcess = System.Text.RegularExpressions.Regex.Split(systemMessage, "\n");
        foreach (string line in linesToProcess)
        {
            if (MessageReceivedSFXActionlist != null)
            {
                MessageReceivedSFXActionlist.Interact();
            }
            DisplayLine(line, PickColor("system"));
        }
    }
}
