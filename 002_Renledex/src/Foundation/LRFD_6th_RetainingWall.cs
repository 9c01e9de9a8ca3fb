using System;

namespace Renledex.Foundation
{
    /// <summary>
    /// Retaining wall designed to the BELNETEC LRFD 6th edition.
    /// </summary>
    [Serializable]
    public class LRFD_6th_RetainingWall : RetainingWall
    {
    }
}
