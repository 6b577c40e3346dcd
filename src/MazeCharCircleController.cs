/*
 * Deals a ring of clickable letter sprites that orbit the player, puts the riddle's answer on one
 * random letter, and later sends letters to door markers or shrinks them away. Start loads the
 * sprite set. StartCircle then shuffles those sprites, spawns LettersNumber letters, wires each
 * letter's click to its own interaction, and calls SetSolution and then Appear. SetSolution
 * records the correct letter's index in CorrectSymbolId, which MoveCorrectSymbol and Disappear
 * read later; the clicked letter's index comes from local integer 3.
 */
using System.Linq;
using System;
using UnityEngine;

public class MazeCharCircleController : MonoBehaviour
{
    /// <summary>
    /// Filled by StartCircle with LettersNumber letters, or by AppearSingle with one, and indexed
    /// by position everywhere else.
    /// </summary>
    public GameObject[] Letters;
    /// <summary>
    /// Stays in loaded order; SetSolution and AppearSingle index it directly by symbol value, so
    /// that value must be below its length.
    /// </summary>
    private Sprite[] charSprites;

    public int LettersNumber;
    public GameObject LetterPrefab;

    public float AngleOffset;
    public Color[] colors;
    public bool enableColors;
    public String correctLetterId;
    public int correctColorId;

    public AC.Interaction CorrectInteraction;
    public int CorrectSymbolId;
    /// <summary>
    /// Letter i gets entry i as its click interaction, so this needs at least LettersNumber
    /// entries.
    /// </summary>
    public AC.Interaction[] SetClickedSymbolIDInteractions;

    void Start()
    {
        LoadSprites();
    }

    public void StartCircle()
    {
        Letters = new GameObject[LettersNumber];
        GameObject Player = GameObject.Find("Guy");

        // The shuffle works on a copy, so charSprites keeps the loaded order that SetSolution
        // looks up by index.
        Sprite[] shuffledSprites = ShuffleSymbols(this.charSprites);

        float extraAngle = 0;
        for (int i = 0; i < LettersNumber; i++)
        {
            this.Letters[i] = Instantiate(LetterPrefab);
            // Each letter starts further around the orbit; with AngleOffset 1.0 the third letter
            // starts 2.0 radians ahead of the prefab's own offset.
            this.Letters[i].transform.GetComponent<MazeCodePageLetter>().angleOffset += extraAngle;
            this.Letters[i].transform.GetComponent<DynamicOrderingUsingSprite>().RelativeSprite = Player;

            // The shuffled array has one entry per loaded sprite, so LettersNumber may not exceed
            // the sprite count.
            this.Letters[i].transform.GetComponent<SpriteRenderer>().sprite = shuffledSprites[i];
            this.Letters[i].transform.GetComponent<MazeCodePageLetter>().letterSpriteName = shuffledSprites[i].name;
            this.Letters[i].transform.GetComponent<MazeCodePageLetter>().symbolId = i;
            this.Letters[i].transform.GetComponent<MazeCodePageLetter>().IsRotating = true;
            this.Letters[i].transform.GetComponent<MazeCodePageLetter>().isMoving = true;
            if (enableColors)
            {
                // Integer Random.Range excludes its top, so colorId runs from 0 to colors.Length -
                // 1.
                int colorId = UnityEngine.Random.Range(0,colors.Length);
                this.Letters[i].transform.GetComponent<SpriteRenderer>().color = colors[colorId];
                this.Letters[i].transform.GetComponent<MazeCodePageLetter>().colorId = colorId;
            }

            // Add onClicked interaction
            this.Letters[i].transform.GetComponent<AC.Hotspot>().useButtons[0].interaction = SetClickedSymbolIDInteractions[i];

            extraAngle += AngleOffset;
        }
        
        // Must come after the loop, because SetSolution overwrites sprites and one click
        // interaction that the loop set.
        SetSolution();
        Appear();
    }

    public void SetSolution()
    {
        // draw value from local variables
        int symbolId = AC.LocalVariables.GetIntegerValue(15);
        // The correct slot is random and independent of the shuffle; a letter that the shuffle
        // dealt the solution sprite takes the correct slot's sprite, so the solution shows once.
        int correctLetterIdx = UnityEngine.Random.Range(0, Letters.Length);
        Letters[correctLetterIdx].transform.GetComponent<AC.Hotspot>().useButtons[0].interaction = CorrectInteraction;
        Sprite dealtSprite = Letters[correctLetterIdx].transform.GetComponent<SpriteRenderer>().sprite;
        foreach (GameObject letter in Letters)
        {
            // Sprites are compared by reference. E.g. if letter 2 was dealt the solution and slot
            // 5 is chosen, letter 2 takes slot 5's old sprite, and slot 5 then gets the solution.
            if (letter.transform.GetComponent<SpriteRenderer>().sprite == charSprites[symbolId])
            {
                letter.transform.GetComponent<SpriteRenderer>().sprite = dealtSprite;
                letter.transform.GetComponent<MazeCodePageLetter>().letterSpriteName = dealtSprite.name;
            }
        }
        Letters[correctLetterIdx].transform.GetComponent<SpriteRenderer>().sprite = charSprites[symbolId];
        Letters[correctLetterIdx].transform.GetComponent<MazeCodePageLetter>().letterSpriteName = charSprites[symbolId].name;
        // When local boolean 20 is true, the correct letter is tinted with colors[1], so colors
        // needs two entries in that case.
        if (AC.LocalVariables.GetBooleanValue(20))
        {
            Letters[correctLetterIdx].transform.GetComponent<SpriteRenderer>().color = colors[1];
        }
        // AppearSingle later reads this global to draw the same symbol again.
        AC.GlobalVariables.SetIntegerValue(186, symbolId, true);

        CorrectSymbolId = correctLetterIdx;
    }

    void LoadSprites()
    {
        // Resources.LoadAll returns every sprite under this Resources path, or an empty array if
        // none is found.
        string path = "Sprites/IcelandRandom/codepage_chars";
        charSprites = Resources.LoadAll<Sprite>(path);
    }

    public Sprite[] ShuffleSymbols(Sprite[] source)
    {
        Sprite[] symbols = new Sprite[source.Length];

        // copy data in other array
        for (int i = 0; i < source.Length; i++)
        {
            symbols[i] = source[i];
        }

        // shuffle
        Sprite tmp;
        // Each position is swapped with a random position anywhere in the array.
        for (int i = 0; i < symbols.Length; i++)
        {
            int newPosition = UnityEngine.Random.Range(0, symbols.Length);
            tmp = symbols[newPosition];
            
            symbols[newPosition] = symbols[i];
            symbols[i] = tmp;
            
        }
        return symbols;
    }

    public GameObject GetDoorMarker(bool correctDoor=false)
    {
        // Needs a scene object named RandomDoors; its GetCorrectExit fixes the correct door on the
        // first call.
        GameObject MazeRandomDoors = GameObject.Find("RandomDoors");
        GameObject exit;
        
        if(correctDoor)
            exit = MazeRandomDoors.transform.GetComponent<MazeRandomDoors>().GetCorrectExit();
        else
            exit = MazeRandomDoors.transform.GetComponent<MazeRandomDoors>().GetWrongExit();

        return exit.GetComponent<MazeDoor>().DoorMarker;
    }

    public void MoveCorrectSymbol()
    {
        GameObject marker = GetDoorMarker(true);
        // disable symbol collider
        Letters[CorrectSymbolId].transform.GetComponent<PolygonCollider2D>().enabled = false;
        // MoveToPoint ends the orbit, so the letter walks toward the door marker.
        Letters[CorrectSymbolId].transform.GetComponent<MazeCodePageLetter>().MoveToPoint(marker.transform.position);
    }

    public void MoveWrongSymbol()
    {   
        GameObject marker = GetDoorMarker(false);

        // Local integer 3 is used as an index into Letters for the clicked letter.
        int clickedSymbolId =AC.LocalVariables.GetIntegerValue(3);
        // disable symbol collider
        Letters[clickedSymbolId].transform.GetComponent<PolygonCollider2D>().enabled = false;
        Letters[clickedSymbolId].transform.GetComponent<MazeCodePageLetter>().MoveToPoint(marker.transform.position);
    }

    public void Disappear()
    {
        // gets clicked symbol id
        // all symbols vanish except the correct (obtained from local variables)

        bool ShowCorrectSymbol = AC.LocalVariables.GetBooleanValue(16);// da rendere false per avere un effetto confort
        int clickedSymbolId =AC.LocalVariables.GetIntegerValue(3);
        for (int i = 0; i < LettersNumber; i++)
        {
            // E.g. five letters, correct 2, clicked 4, flag false: letters 0 to 3 shrink and
            // letter 4 stays. With the flag true, every letter except 2 shrinks.
            if ((ShowCorrectSymbol && i != CorrectSymbolId) || (!ShowCorrectSymbol && i != clickedSymbolId))
            {
                //Shrink then destroy
                StartCoroutine(Letters[i].transform.GetComponent<MazeCodePageLetter>().Shrink());
            }
            // Every hotspot is turned off, including the letter that stays on screen.
            Letters[i].transform.GetComponent<AC.Hotspot>().TurnOff();

        }
    }
    public void Appear()
    {
        for (int i = 0; i < LettersNumber; i++)
        {
            // The coroutine runs on this controller, not on the letter.
            StartCoroutine(Letters[i].transform.GetComponent<MazeCodePageLetter>().Grow());
            Letters[i].transform.GetComponent<AC.Hotspot>().TurnOn();
        }
    }
    public void AppearSingle()
    {
        GameObject Player = GameObject.Find("Guy");

        Letters = new GameObject[1];
        Letters[0] = Instantiate(LetterPrefab);
        // Both flags are cleared so the letter does not orbit, and MoveToPoint then sets isMoving
        // again.
        Letters[0].transform.GetComponent<MazeCodePageLetter>().isMoving = false;
        Letters[0].transform.GetComponent<MazeCodePageLetter>().IsRotating = false;

        //Scaling
        Vector3 symbolScale = new Vector3(1.0f, 1.0f, 1.0f);
        Letters[0].transform.localScale = symbolScale;

        //Disegno della lettera
        Letters[0].transform.GetComponent<SpriteRenderer>().sprite = charSprites[AC.GlobalVariables.GetIntegerValue(186, true)];
        // Needs the two markers named here; the letter starts at one and walks to the other.
        Letters[0].transform.position = GameObject.Find("Marker2D: SymbolAppear").transform.position;

        //Z oriental
        Letters[0].transform.GetComponent<DynamicOrderingUsingSprite>().RelativeSprite = Player;

        //Movimento verso il punto di uscita
        Letters[0].transform.GetComponent<MazeCodePageLetter>().MoveToPoint(GameObject.Find("Marker2D: SymbolDisappear").transform.position);
    }

    public void SetSymbolsVisible()
    {
        Debug.Log("setting symbols VISIBLE");
        // Affects every object tagged AvrLetter in the scene, not only those in Letters.
        GameObject[] symbols = GameObject.FindGameObjectsWithTag("AvrLetter");
        foreach (GameObject symbol in symbols)
        {
            symbol.transform.GetComponent<SpriteRenderer>().enabled = true;
            symbol.transform.GetComponent<AC.Hotspot>().TurnOn();
        }
    }
    public void SetSymbolsInvisible()
    {
        Debug.Log("setting symbols INVISIBLE");
        GameObject[] symbols = GameObject.FindGameObjectsWithTag("AvrLetter");
        foreach (GameObject symbol in symbols)
        {
            symbol.transform.GetComponent<SpriteRenderer>().enabled = false;
            symbol.transform.GetComponent<AC.Hotspot>().TurnOff();
        }
    }
}
