/*
 * Carries one of two payloads from the event poller: a measurement result or a new on-standard
 * state. HasData or HasIsOnStandard tells which constructor filled it, and the other payload keeps
 * its default.
 */
using System;
using Telsadex.BelvalixCore.Extensions;

namespace Telsadex.BelvalixCore
{
    internal class EventArgsGetEventHelper : EventArgs
    {
        public EventArgsGetEventHelper(BelvalixComResult data)
        {
            Data = data;
            HasData = true;
        }

        public EventArgsGetEventHelper(bool isOnStandard)
        {
            IsOnStandard = isOnStandard;
            HasIsOnStandard = true;
        }

        #region >> Properties

        public bool HasData { get; private set; }

        public bool HasIsOnStandard { get; private set; }

        public BelvalixComResult Data { get; private set; }

        public bool IsOnStandard { get; private set; }

        #endregion
    }
}
