using System;

namespace Telsadex.BelvalixCore
{
	/// <summary>
	/// Carries one BelvalixComResult to event handlers.
	/// </summary>
	internal class EventArgsBelvalixComResult : EventArgs
	{
		public EventArgsBelvalixComResult(BelvalixComResult data)
		{
			Data = data;
		}

		public BelvalixComResult Data { get; private set; }
	}
}
