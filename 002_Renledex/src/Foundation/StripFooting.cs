using System;
using Renledex.Interfaces;

namespace Renledex.Foundation
{
    [Serializable]
    public class StripFooting
    {
        public StripFooting(ProjectInformation projectInfo, ITextReport report)
        {
        }
    }
}
