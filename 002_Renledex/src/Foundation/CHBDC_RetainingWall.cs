using System;

namespace Renledex.Foundation
{
    /// <summary>
    /// Retaining wall designed to CSA S6-06 (CHBDC).
    /// </summary>
    [Serializable]
    public class CHBDC_RetainingWall : RetainingWall
    {
    }
}
