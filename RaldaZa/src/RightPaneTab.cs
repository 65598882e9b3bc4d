namespace RaldaZa
{
	/// <summary>
	/// Ids of the right pane's tabs, as stored in AppSettings (User.RightPaneActiveTabID).
	/// </summary>
	public class RightPaneTab
	{
		public const int Measurement = 1;
		public const int Grouping = 2;
		public const int References = 3;
	}
}
