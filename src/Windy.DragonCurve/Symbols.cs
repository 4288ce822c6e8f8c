/*
 * The symbol alphabet for the curve rules. The top bit of each byte marks a variable, so X is
 * 0x81. Constants leave that bit clear, so Plus is 0x01.
 */
namespace Windy.DragonCurve
{
    //types of the symbols
    public enum SymbolTypes : byte
    {
        ContantSymbol   = 0 << 7,
        VariableSymbol  = 1 << 7,
    }

    /// <summary>
    /// Within each type, the low seven bits tell the symbols apart.
    /// </summary>
    public enum Symbols : byte
    {
        #region constant symbols
        F = (byte)SymbolTypes.ContantSymbol | 0x00,
        Plus = (byte)SymbolTypes.ContantSymbol | 0x01,
        Minus = (byte)SymbolTypes.ContantSymbol | 0x02,
        #endregion constant symbols

        #region variable symbols
        X = (byte)SymbolTypes.VariableSymbol | 0x01,
        Y = (byte)SymbolTypes.VariableSymbol | 0x02,
        #endregion variable symbols
    }
}
