using System.Runtime.InteropServices;

namespace CommonEventData.EventData
{
    /// <summary>
    /// Workflow step action reported by the gun.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class WorkflowActionNetworkEventData
    {
        public WorkflowID_t Workflow;
        public byte WorkFlowStep;
        public WorkflowStepActionID_t WorkflowStepActionID;
    }
}
