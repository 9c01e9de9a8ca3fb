using System;

namespace BELNETEC.BrDR.Domain.ImportExport.Helpers
{
    public static class ConvertHexHelper
    {
        /// <summary>
        /// The value of a hexadecimal number, with or without a leading 0x; throws on any other text.
        /// </summary>
        public static uint ConvertUIntFromHex(string sHex) => Convert.ToUInt32(sHex.Trim(), 16);
    }
}
