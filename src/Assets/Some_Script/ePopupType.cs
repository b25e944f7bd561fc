/// <summary>
/// Popup kinds; ePopupTypeConfirmed is an alias holding CONFIRM's value.
/// </summary>
public enum ePopupType
{
	CONFIRM,
	ePopupTypeConfirmed = CONFIRM,
	ePopupTypeOK
}
