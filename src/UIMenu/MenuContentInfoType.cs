namespace UIMenu
{
	/// <summary>
	/// Names of the menu notifications that observers look for: a page entering, which is also
	/// when the content changes, is MenuContentStateInfo.APPEAR.
	/// </summary>
	public static class MenuContentInfoType
	{
		public const MenuContentStateInfo Enter = MenuContentStateInfo.APPEAR;
		public const MenuContentStateInfo ChangeContent = MenuContentStateInfo.APPEAR;
	}
}
