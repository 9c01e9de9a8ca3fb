using System;

namespace Renledex.Foundation
{
    [Serializable]
    public class RetainingWall
    {
        public bool FrontfillIncluded;
        public double depthBurial;
        public double thicknessFoot;
        public double depthBackfill;
        public double heightStem;
    }

    [Serializable]
    public class LRFD_6th_RetainingWall : RetainingWall
    {
    }
}
