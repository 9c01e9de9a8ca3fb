using System.Xml.Serialization;
using System.Xml.Schema;


using BELNETEC.BrDR.Domain;
using BELNETEC.BrDR.Domain.BridgeResults;

using BELNETEC.BrDR.Sys;
using BELNETEC.BrDR.Sys.Database;
using BELNETEC.BrDR.Sys.EqFp4;
using BELNETEC.BrDR.Sys.Error;
using BELNETEC.BrDR.Sys.Xml;
using BELNETEC.BrDR.Sys.VersionConvert;


namespace BELNETEC.BrDR.Domain.Manager.BaseManagers
{
    /// <summary>
    /// Class DoVDeckRatingResultsManager
    /// </summary>
    public abstract class DoVDeckRatingResultsManager
    {
    }
}
