namespace CommonEventData.EventData
{
    /// <summary>
    /// Devices behind the router box. SMART_GUN and SRB are the short names of the same two IDs.
    /// </summary>
    public enum DEVICE_ID : byte
    {
        DEVICE_ID_SPOOLUARC_SMARTGUN = 1,
        SMART_GUN                    = 1,
        DEV_ID_ROUTER_BOX            = 2,
        SRB                          = 2
    }
}
