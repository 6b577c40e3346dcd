/*
 * Runs a conveyor of sushi plates that step right by xSpeed pixels every scrollSpeedDelay seconds.
 * Once a plate passes the table's end, it returns to the first plate's starting spot with a new
 * random plate. Outside the closeup, each step also checks the two diners' markers and may start a
 * pick-up cutscene, storing the plate's index in local integer 0. LastPlateName is shared state
 * that SushiPlate reads and writes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AC;

public class ScrollingSushi : MonoBehaviour
{
    public GameObject[] sushiPlates;
    public int xSpeed;
    public float leftBorder;

    public float tableSize;
    public float fatGuyTriggerPoint;
    public float thinGuyTriggerPoint;
    public int xSpaceBetweenPlates;
    public float scrollSpeedDelay;
    public GameObject fatGuyMarker;
    public GameObject thinGuyMarker;
    public Cutscene fatGuyPickUpCutscene;
    public Cutscene thinGuyPickUpCutscene;
    public Vector3 PlateStartPosition;
    public bool isCloseup;
    public string LastPlateName;
    public int numberOfWrongPlates;

    private void Start()
    {
        leftBorder = this.transform.position.x;
        InitPlates();
        StartCoroutine(ScrollSushi());
    }

    private void InitPlates()
    {
        for (int i = 1; i < sushiPlates.Length; i++)
        {
            // Plate i is shifted right by i × (xSpaceBetweenPlates pixels + 0.875 units). Plate 0
            // stays put and keeps its current sprite, since the loop starts at 1.
            sushiPlates[i].transform.position = new Vector3(sushiPlates[i].transform.position.x + i * (xSpaceBetweenPlates * PixelTools.PIXEL_SIZE + 0.875f), sushiPlates[i].transform.position.y, sushiPlates[i].transform.position.z);
            sushiPlates[i].GetComponent<SushiPlate>().GetRandomPlate();
        }
        PlateStartPosition = sushiPlates[0].transform.position;
    }

    private IEnumerator ScrollSushi()
    {
        while (true)
        {
            for (int i = 0; i < sushiPlates.Length; i++)
            {
                // The table end is leftBorder plus tableSize pixels. A recycled plate is reset and
                // then still advances one step in the same pass.
                if (sushiPlates[i].transform.position.x >= leftBorder + tableSize * PixelTools.PIXEL_SIZE)
                {
                    // Move the sushi plate back to the start position
                    sushiPlates[i].transform.position = PlateStartPosition;
                    sushiPlates[i].GetComponent<SushiPlate>().GetRandomPlate();
                }

                // Update the current x position with the speed
                sushiPlates[i].transform.position = 
                    new Vector3(sushiPlates[i].transform.position.x + xSpeed * PixelTools.PIXEL_SIZE, sushiPlates[i].transform.position.y, sushiPlates[i].transform.position.z);

                if (!isCloseup)
                {
                    TryToPickUpPlate(sushiPlates[i], i);
                }
            }

            yield return new WaitForSeconds(scrollSpeedDelay);
        }
    }

    private void TryToPickUpPlate(GameObject plate, int plateIndex)
    {
        SushiPlate sushiPlate = plate.transform.GetComponent<SushiPlate>();

        if (sushiPlate.PlateType == "fat" && isPlateInRange(plate, fatGuyMarker) && LocalVariables.GetBooleanValue(1) == false)
        {
            // This gives about a 40% chance per in-range check, unless local boolean 3 forces the
            // pick-up. Local boolean 1 being true blocks this diner entirely.
            if (Random.Range(0f, 1f) <= 0.4f || LocalVariables.GetBooleanValue(3))
            {
                LocalVariables.SetIntegerValue(0, plateIndex);
                fatGuyPickUpCutscene.Interact();
                sushiPlate.PickUp();
            }
        }

        if (sushiPlate.PlateType == "thin" && isPlateInRange(plate, thinGuyMarker) && LocalVariables.GetBooleanValue(2) == false)
        {
            // Random.Range(0f, 1f) never exceeds 1, so this pick-up happens whenever the outer
            // conditions hold. A forced plate also sets local boolean 5.
            if (Random.Range(0f, 1f) <= 1f || sushiPlate.forcePickup)
            {
                LocalVariables.SetIntegerValue(0, plateIndex);
                thinGuyPickUpCutscene.Interact();
                sushiPlate.PickUp();
                if (sushiPlate.forcePickup)
                {
                    LocalVariables.SetBooleanValue(5, true);
                }
            }
        }
    }

    private bool isPlateInRange(GameObject plate, GameObject marker)
    {
        // PickUp clears isVisible, so a taken plate fails this test. The window spans one pixel
        // right of the marker, so a plate is caught only on ticks whose step lands inside it.
        return plate.transform.GetComponent<SushiPlate>().isVisible
            && plate.transform.position.x >= marker.transform.position.x
            && plate.transform.position.x <= marker.transform.position.x + PixelTools.PIXEL_SIZE;
    }

    public void ChangePlateTypeToBlue()
    {
        GameObject.Find("plate_6").GetComponent<SushiPlate>().ForceToBluePlate();
    }
}
