// Namespaces that files of this part import and that hold nothing it uses.
namespace Quadavex.LiveArc.Shared.Import { }
namespace Quadavex.LiveArc.Shared.ExtensionClasses { }
namespace Quadavex.LiveArc.Utilities { }
namespace Quadavex.LiveArc.Update.SmartStinger { }
namespace CommonEventData.LiveArc.Time { }
namespace CommonEventData.LiveArc.CommunicationsMessages { }
