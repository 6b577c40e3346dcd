/*
 * Shows random letter sprites one by one in a grid of sprite cells and moves the box between
 * marker positions. Start computes the cell spacing, loads the letter sprites and blanks the grid.
 * PrintRandomString then fills cells through PrintChar, which advances a column and row cursor and
 * wipes the grid when it wraps past maxRows. The move coroutines hold local boolean 22 true while
 * moving, and sound cutscenes only play while global boolean 25 is true.
 */
using UnityEngine;
using System.Collections;
using AC;

public class AVRTextbox : MonoBehaviour
{
    /// <summary>
    /// Cursor column and row in the grid; ClearScreen resets both to 0.
    /// </summary>
    private int currentChar;
    private int currentRow;

    public int rowLength;
    public float cellHeight;
    public float cellPadding;
    public int maxRows;

    private float cellSpace;

    public float lettersDelay;

    private Sprite[] letterSprites;
    public GameObject[] rows;

    public GameObject[] positionMarkers;

    public GameObject talkAnimCutscene;

    private Coroutine moveCoroutine;

    public Cutscene[] FXLettersCutscenes;
    public Cutscene FXMoveCutscene;
    public Cutscene FXMoveStopCutscene;
    public Cutscene FXAppearCutscene;
    public Cutscene FXDisappearCutscene;

    public bool canWrite = false;

    // Use this for initialization
    void Start()
    {
        // Distance between cell origins, e.g. PIXEL_SIZE 0.1, cellHeight 8 and cellPadding 0.2
        // give 1.0.
        cellSpace = PixelTools.PIXEL_SIZE * cellHeight + cellPadding;

        letterSprites = Resources.LoadAll<Sprite>("Sprites/Squat/AvrLetters");
        
        ClearScreen();

    }

    private void RepositionScreen()
    {
        // Local integer 18 must be a valid index into positionMarkers.
        transform.position = positionMarkers[LocalVariables.GetIntegerValue(18)].transform.position;
    }

    private Vector3 GetNextCellPosition()
    {
        Vector3 position = new Vector3();
        position.x = currentChar * cellSpace;
        position.y = currentRow * cellSpace;

        return position;
    }


    public void SkipCutscene()
    {
        // With canWrite cleared, the print loop stops waiting and PrintChar stops drawing, so the
        // rest of the loop runs without delay.
        canWrite = false;
    }


    
    private IEnumerator PrintRandomString()
    {
        canWrite = true;
        ClearScreen();
        talkAnimCutscene.GetComponent<Cutscene>().Interact();
        for (int i = 0; i < 2; i++)
        {
            if(canWrite)
            {
                yield return new WaitForSeconds(lettersDelay);
            }
        }

        for (int i = 0; i <= UnityEngine.Random.Range(5, 18); i++)
        {
            PrintChar();
            if(canWrite)
            {
                yield return new WaitForSeconds(lettersDelay);
            }
        }
        LocalVariables.SetBooleanValue(13, false);
        canWrite = false;
        
    }


    private void PrintChar()
    {
        GameObject cell = GetCell(currentChar, currentRow);

        if(AVREnabled() && canWrite)
            cell.GetComponent<SpriteRenderer>().sprite = letterSprites[UnityEngine.Random.Range(0, 24)];

        int indexFx = UnityEngine.Random.Range(0, this.FXLettersCutscenes.Length);
        if(AVREnabled())
        {
            FXLettersCutscenes[indexFx].Interact();
        }

        currentChar++;
        // With rowLength 10, the tenth letter makes currentChar 10, which wraps it to 0 on the
        // next row; reaching row maxRows clears the grid and restarts at row 0.
        if(currentChar % rowLength == 0)
        {
            currentChar = 0;
            currentRow++;

            if(currentRow % maxRows == 0)
            {
                ClearScreen();
            }
        }
    }

    public void ClearScreen()
    {
        currentRow = 0;
        currentChar = 0;

        for(int y = 0; y < maxRows; y++)
        {
            for(int x = 0; x < rowLength; x++)
            {
                GetCell(x, y).GetComponent<SpriteRenderer>().sprite = null;
            }
        }
    }

    private GameObject GetCell(int x, int y)
    {
        // Cells are found by object name, e.g. column 2 of row 1 is "R1_C2".
        return GameObject.Find("R" + y + "_C" + x);
    }

    public void InitPosition()
    {
        // Stops the move started by PositionOverPlayer, then clears the moving flag that the
        // stopped coroutine would have left set.
        if (moveCoroutine != null)
        {
            StopCoroutine(moveCoroutine);
        }

        LocalVariables.SetBooleanValue(22, false);
    }

    public IEnumerator PositionOverPlayer()
    {
        yield return new WaitForSeconds(0.4f);
        
        ClearScreen();
        moveCoroutine = StartCoroutine(MoveOverSpeed(positionMarkers[1].transform.position, 6f));
    }

    public void RepositionOverTalker()
    {
        ClearScreen();
        // This coroutine is not stored, so InitPosition cannot stop it.
        StartCoroutine(MoveOverSpeed(positionMarkers[LocalVariables.GetIntegerValue(18)].transform.position, 5f));
    }

    public IEnumerator MoveOverSpeed(Vector3 end, float speed)
    {
        LocalVariables.SetBooleanValue(22, true);
        if(AVREnabled())
        {
            FXMoveCutscene.Interact();
        }

        // MoveTowards lands exactly on end once the remaining distance is under one step, so the
        // equality test ends the loop.
        while (transform.position != end)
        {
            transform.position = Vector3.MoveTowards(transform.position, end, speed * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }

        if(AVREnabled())
        {
            FXMoveStopCutscene.Interact();
        }
            
        LocalVariables.SetBooleanValue(22, false);
    }

    public bool AVREnabled()
    {
        return GlobalVariables.GetBooleanValue(25);
    }
}
