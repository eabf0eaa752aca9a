/*
 * Tracks whether a chest slot is available or taken and which chest base occupies it.
 */
using UnityEngine;

public class ChestSlot
{
    public enum SlotState { Available, Taken }

    SlotState slotState;
    public ChestBase associatedChestBase;

    public void SetSlotState(SlotState newState)
    {
        slotState = newState;
    }

    public SlotState GetSlotState()
    {
        return slotState;
    }
}
