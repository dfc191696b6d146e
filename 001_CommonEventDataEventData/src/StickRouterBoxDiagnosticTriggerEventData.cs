using System.Runtime.InteropServices;

namespace CommonEventData.EventData
{
    /// <summary>
    /// Marks a diagnostic event in the router box's log.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class StickRouterBoxDiagnosticTriggerEventData
    {
        public StickRouterBoxDiagnosticTriggerID_t DiagnosticTriggerID;
    }
}
