// Namespaces that files of this library import without using a type of them; declared here so that the imports
// resolve. A namespace that gets types of its own elsewhere may leave this list.
namespace BELNETEC.BrDR.Domain.BridgeBuilder { }
namespace BELNETEC.BrDR.Domain.BridgeResults { }
namespace BELNETEC.BrDR.Domain.FilterExpressions { }
namespace BELNETEC.BrDR.Domain.Messages { }
namespace BELNETEC.BrDR.Domain.ImportExport { }
namespace BELNETEC.BrDR.Domain.BridgeRating { }
