/*
 * Contract for a device source that raises DeviceArcCharacteristicsUpdated with
 * arc-characteristics update data between the start and stop streaming calls.
 */
using CommonEventData.EventData;

namespace Quadavex.LiveArc.DevicesAPI
{
    public delegate void DeviceArcCharacteristicsUpdatedEventHandler(SmartGunArcCharacteristicsUpdateNetworkEventData data);

    public interface IDeviceArcCharacteristicsStreamer
    {
        event DeviceArcCharacteristicsUpdatedEventHandler DeviceArcCharacteristicsUpdated;

        void StartStreamingArcCharacteristicsData();
        void StopStreamingArcCharacteristicsData();
    }
}
