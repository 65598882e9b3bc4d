namespace Telsadex.BelvalixCore
{
    /// <summary>
    /// One reply of the device split into its fields; IsValid is set when the reply echoes the
    /// command sent.
    /// </summary>
    internal class BelvalixComResult
    {
        public string[] Data { get; set; }
        public bool IsValid { get; set; }
    }

    internal delegate void DelBelvalixComResult(BelvalixComResult res);
}
