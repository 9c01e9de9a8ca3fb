// Namespaces that files of this library import without using a type of them; declared here so that the imports
// resolve. A namespace that gets types of its own elsewhere may leave this list. (Sys.DateTime and Sys.Exception are
// not declared: inside BELNETEC.BrDR.Sys they would hide System.DateTime and System.Exception; their imports were dropped.)
namespace BELNETEC.BrDR.Domain.BridgeBuilder { }
namespace BELNETEC.BrDR.Domain.BridgeResults { }
namespace BELNETEC.BrDR.Domain.FilterExpressions { }
namespace BELNETEC.BrDR.Domain.Messages { }
namespace BELNETEC.BrDR.Domain.ImportExport { }
namespace BELNETEC.BrDR.Domain.BridgeRating { }
namespace BELNETEC.BrDR.Sys.Architecture { }
namespace BELNETEC.BrDR.Sys.Cache { }
namespace BELNETEC.BrDR.Sys.Common { }
namespace BELNETEC.BrDR.Sys.Config { }
namespace BELNETEC.BrDR.Sys.ConnectionDB { }
namespace BELNETEC.BrDR.Sys.Converters { }
namespace BELNETEC.BrDR.Sys.Customization { }
namespace BELNETEC.BrDR.Sys.Db.Connection { }
namespace BELNETEC.BrDR.Sys.Event { }
namespace BELNETEC.BrDR.Sys.Files { }
namespace BELNETEC.BrDR.Sys.FrameworkHelpers { }
namespace BELNETEC.BrDR.Sys.Gateway { }
namespace BELNETEC.BrDR.Sys.Geometry { }
namespace BELNETEC.BrDR.Sys.Log { }
namespace BELNETEC.BrDR.Sys.Logger { }
namespace BELNETEC.BrDR.Sys.Logging { }
namespace BELNETEC.BrDR.Sys.Preference { }
namespace BELNETEC.BrDR.Sys.Push { }
namespace BELNETEC.BrDR.Sys.Security.Business { }
namespace BELNETEC.BrDR.Sys.ServiceLog.ServiceLogEvents { }
namespace BELNETEC.BrDR.Sys.StringUtility { }
namespace BELNETEC.BrDR.Sys.Unit { }
namespace BELNETEC.BrDR.Sys.Utl { }
namespace BELNETEC.BrDR.Sys.VersionConvert { }
namespace BELNETEC.BrDR.Sys.Xml { }
