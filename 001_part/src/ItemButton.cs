// One entry of the gamepad item-action menu (InvInterface.ItemButtonList): what the button does and to which slot.
public class ItemButton
{
	public string buttonName;
	public int slotNum;
}
