using System.Runtime.InteropServices;

namespace CommonEventData.EventData
{
    /// <summary>
    /// Workflow and step the gun shows.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class WorkflowUpdateNetworkEventData
    {
        public WorkflowID_t Workflow;
        public byte WorkFlowStep;
    }
}
