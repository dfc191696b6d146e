// Namespaces that files of this part import and that hold nothing it uses.
namespace RealtimeSharedObjects { }
namespace Quadavex.LiveArc.DataTransferObjects { }
namespace Quadavex.LiveArc.Realtime.Services { }
namespace Quadavex.LiveArc.Shared.Types { }
