/*
 * Models the drone's jumper board in Adventure Creator variables. Local booleans 0–5 are two-state
 * jumpers, the pairs 7/8, 9/10 and 11/12 are three-state jumpers, local integer 13 counts jumpers
 * on the board and global integer 90 counts jumpers carried. ToggleSwitch reads the clicked jumper
 * from local integer 6 and moves a jumper between board and inventory. On success it runs
 * ValidateConfiguration and the initSwitches action list, otherwise noMoreJumpersLeft.
 * ValidateConfiguration writes the matching setting index to global integer 92, which
 * DroneRaceController reads.
 */
using System.Collections.Generic;
using UnityEngine;
using AC;

public class DroneJumpers : MonoBehaviour {
    public GameObject[] droneJumpers;

    public ActionList initSwitches;
    public ActionList noMoreJumpersLeft;
    public ActionList addJumperToInventoryCutscene;
    public ActionList removeJumperFromInventoryCutscene;
    public Cutscene warnAboutOverheatCutscene;
    public Cutscene playPlaceSoundCutscene;
    public Cutscene playRemoveSoundCutscene;

    public int maxJumpers;

    public void InitSwitches() {
        Debug.Log("init switches");
        ValidateConfiguration();
        LocalVariables.SetIntegerValue(15, GlobalVariables.GetIntegerValue(92));
    }

    public void ToggleSwitch() {
        GlobalVariables.SetBooleanValue(108, true);
        // While global boolean 111 is true, a click only plays the overheat warning and leaves the
        // board unchanged.
        if(GlobalVariables.GetBooleanValue(111)) {
            warnAboutOverheatCutscene.Interact();
            return;
        }
        var clickedJumperPair = LocalVariables.GetIntegerValue(6);
        bool isTwoStatePair = true;
        bool hasJumpersAvailable = true;

        // Values 0–5 name a two-state jumper whose local boolean has the same index; larger values
        // select a three-state pair below.
        if(clickedJumperPair > 5) {
            isTwoStatePair = false;
        }
        if (isTwoStatePair) {
            // A two-state jumper can be switched on only while a jumper is carried (global 90
            // above 0), but can be switched off at any time. Any other click falls through to
            // noMoreJumpersLeft.
            if(!LocalVariables.GetBooleanValue(clickedJumperPair) && IsCarryingJumper() || LocalVariables.GetBooleanValue(clickedJumperPair)) {
                LocalVariables.SetBooleanValue(clickedJumperPair, !LocalVariables.GetBooleanValue(clickedJumperPair));
                // Taking a jumper off returns it to the player's inventory, and putting one on
                // takes it from there.
                if (!LocalVariables.GetBooleanValue(clickedJumperPair)) {
                    AddJumperToInventory();
                    playPlaceSoundCutscene.Interact();
                }
                else {
                    RemoveJumperFromInventory();
                    playRemoveSoundCutscene.Interact();
                }
            }
            else {
                hasJumpersAvailable = false;
            }
        }
        else {
            hasJumpersAvailable = false;
            // Clicked values 7, 8 and 9 map to the variable pairs 7/8, 9/10 and 11/12. Any other
            // value above 5, such as 6, leaves hasJumpersAvailable false.
            if(clickedJumperPair == 7) {
                hasJumpersAvailable = ToggleTriStateJumper(7, 8);
            }
            if (clickedJumperPair == 8) {
                hasJumpersAvailable = ToggleTriStateJumper(9, 10);
            }
            if (clickedJumperPair == 9) {
                hasJumpersAvailable = ToggleTriStateJumper(11, 12);
            }
        }

        // A failed toggle skips validation, so global integer 92 keeps its previous value.
        if(isTwoStatePair && hasJumpersAvailable != false || hasJumpersAvailable != false) {
            ValidateConfiguration();
            initSwitches.Interact();
        } else {
            //THE PLAYER HAS NO MORE JUMPERS AVAILABLE TO USE...
            noMoreJumpersLeft.Interact();
        }

    }

    /// <summary>
    /// Cycles a three-state jumper from off to A, then to B, then back to off. Plugging into A
    /// takes a jumper from the player, moving from A to B costs nothing, and unplugging from B
    /// returns it. For example, with both variables off and global 90 at 1, a click sets A, drops
    /// global 90 to 0 and raises local 13 by one.
    /// </summary>
    private bool ToggleTriStateJumper(int jumperVarA, int jumperVarB) {
        bool hasJumpersAvailable = false;
        // Both off with nothing carried is the only state that returns false, which ToggleSwitch
        // turns into the no-jumpers cutscene.
        if (!LocalVariables.GetBooleanValue(jumperVarA) && !LocalVariables.GetBooleanValue(jumperVarB) && !IsCarryingJumper()) {
            //NO PLACE TO GO
            return false;
        }
        if(!LocalVariables.GetBooleanValue(jumperVarA) && !LocalVariables.GetBooleanValue(jumperVarB)) {
            playPlaceSoundCutscene.Interact();
            //FIRST PLUG IN
            LocalVariables.SetBooleanValue(jumperVarA, true);
            RemoveJumperFromInventory();
            hasJumpersAvailable = true;
        }
        else if(LocalVariables.GetBooleanValue(jumperVarA)) {
            playPlaceSoundCutscene.Interact();
            //SECOND PLUG
            LocalVariables.SetBooleanValue(jumperVarA, false );
            LocalVariables.SetBooleanValue(jumperVarB, true);
            hasJumpersAvailable = true;
        } else {
            //UNPLUG BOTH
            playRemoveSoundCutscene.Interact();
            LocalVariables.SetBooleanValue(jumperVarA, false);
            LocalVariables.SetBooleanValue(jumperVarB, false);
            AddJumperToInventory();
            hasJumpersAvailable = true;
        }

        return hasJumpersAvailable;
    }

    /// <summary>
    /// Moves one jumper from board to inventory: local integer 13 goes down by one and global
    /// integer 90 goes up by one. RemoveJumperFromInventory does the exact reverse.
    /// </summary>
    private void AddJumperToInventory() {
        LocalVariables.SetIntegerValue(13, LocalVariables.GetIntegerValue(13) - 1);
        GlobalVariables.SetIntegerValue(90, GlobalVariables.GetIntegerValue(90) + 1);
        addJumperToInventoryCutscene.Interact();
    }

    private void RemoveJumperFromInventory() {
        LocalVariables.SetIntegerValue(13, LocalVariables.GetIntegerValue(13) + 1);
        GlobalVariables.SetIntegerValue(90, GlobalVariables.GetIntegerValue(90) - 1);
        removeJumperFromInventoryCutscene.Interact();
    }

    private bool IsCarryingJumper() {
        return GlobalVariables.GetIntegerValue(90) > 0;
    }

    /// <summary>
    /// Encodes the board as nine digits, 0 or 1 for jumpers 0–5 and 0, 1 or 2 for each three-state
    /// pair (1 when its A variable is set, 2 when B is set). It compares these digit by digit with
    /// each setting. The matching setting's position in enumeration order (75mhz added first,
    /// 200mhz last) is stored, or -1 when none match.
    /// </summary>
    public void ValidateConfiguration() {
        Dictionary<string, int[]> draSettings = new Dictionary<string, int[]>();

        //DRA SETTINGS FORMAT {Jumper1, Jumper2, Jumper3, Jumper4, Jumper5, Jumper6, Jumper6&7, Jumpers789, Jumper1011}
        //2 for 2 jumpers
        int[] name75mhz  = {1, 1, 0, 0, 0, 1, 2, 1, 0};
        draSettings.Add("75mhz", name75mhz);
        int[] name90mhz  = {1, 0, 1, 0, 1, 0, 2, 0, 2};
        draSettings.Add("90mhz", name90mhz);
        int[] name120mhz = {1, 1, 0, 1, 1, 0, 0, 0, 1};
        draSettings.Add("120mhz", name120mhz);
        int[] name160mhz = {0, 1, 1, 0, 0, 1, 0, 1, 1};
        draSettings.Add("160mhz", name160mhz);
        int[] name190mhz = {1, 0, 1, 0, 1, 0, 1, 0, 2};
        draSettings.Add("190mhz", name190mhz);
        // Example: jumpers 0, 1, 4 and 5 on, pair 7/8 on A, pair 9/10 on B and pair 11/12 off
        // encodes as {1,1,0,0,1,1,1,2,0}, which matches 200mhz at index 5.
        int[] name200mhz = {1, 1, 0, 0, 1, 1, 1, 2, 0};
        draSettings.Add("200mhz", name200mhz);

        int[] draConfiguration = new int[9];
        for (int i = 0; i <= 5; i++) {
            if (LocalVariables.GetBooleanValue(i)) {
                draConfiguration[i] = 1;
            }
            else {
                draConfiguration[i] = 0;
            }

            draConfiguration[6] = 0;
            if (LocalVariables.GetBooleanValue(7)) {
                draConfiguration[6] = 1;
            
            }
            else if (LocalVariables.GetBooleanValue(8)) {
                draConfiguration[6] = 2;
            }

            draConfiguration[7] = 0;
            if (LocalVariables.GetBooleanValue(9)) {
                draConfiguration[7] = 1;

            }
            else if (LocalVariables.GetBooleanValue(10)) {
                draConfiguration[7] = 2;
            }

            draConfiguration[8] = 0;
            if (LocalVariables.GetBooleanValue(11)) {
                draConfiguration[8] = 1;

            }
            else if (LocalVariables.GetBooleanValue(12)) {
                draConfiguration[8] = 2;

            }

            // -1 marks a board matching no setting; DroneRaceController treats that as a drone
            // that will not start.
            int matchIndex = -1;
            var currentIndex = 0;
            foreach (KeyValuePair<string, int[]> draSetting in draSettings) {
                var isMatch = true;
                for (int j = 0; j < draSetting.Value.Length; j++) {
                    if (draSetting.Value[j] != draConfiguration[j]) {
                        isMatch = false;
                    } 
                }

                if(isMatch) {
                    matchIndex = currentIndex;
                    Debug.Log(draSetting.Key);
                }
                currentIndex++;
            }

           //SET THE CONFIGURATION IN "GlobalVariables"  
            GlobalVariables.SetIntegerValue(92, matchIndex);
         }
    }
}
