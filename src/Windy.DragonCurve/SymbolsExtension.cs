/*
 * Classifies symbols by masking their byte value, and turns a symbol or a sequence of symbols into
 * text for the curve's log messages. Both text methods accept exactly five symbols and throw on
 * any other value.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Text;
using System.Windows;

namespace Windy.DragonCurve
{
    public static class SymbolsExtension
    {
        public static SymbolTypes GetSymbolType(this Symbols symbol)
        {
            // Keeps only the bits set in SymbolTypes.VariableSymbol; the two Is methods compare
            // this masked value.
            return (SymbolTypes)((byte)symbol & (byte)SymbolTypes.VariableSymbol);
        }

        public static bool IsContantSymbol(this Symbols symbol)
        {
            return symbol.GetSymbolType() == SymbolTypes.ContantSymbol;
        }

        public static bool IsVariableSymbol(this Symbols symbol)
        {
            return symbol.GetSymbolType() == SymbolTypes.VariableSymbol;
        }

        public static string ToSymbolString(this Symbols symbol)
        {
            switch (symbol)
            {
                case Symbols.F:
                    return "F";
                case Symbols.Plus:
                    return "+";
                case Symbols.Minus:
                    return "-";
                case Symbols.X:
                    return "X";
                case Symbols.Y:
                    return "Y";
                default:
                    throw new Exception("Unexpected Symbol");
            }
        }

        /// <summary>
        /// Builds one character per symbol and ends with a line break, so an empty sequence gives
        /// only the line break.
        /// </summary>
        public static string ToSymbolString(this IEnumerable<Symbols> symbols)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var symbol in symbols)
            {
                switch (symbol)
                {
                    case Symbols.F:
                        sb.Append('F');
                        break;
                    case Symbols.Plus:
                        sb.Append('+');
                        break;
                    case Symbols.Minus:
                        sb.Append('-');
                        break;
                    case Symbols.X:
                        sb.Append('X');
                        break;
                    case Symbols.Y:
                        sb.Append('Y');
                        break;
                    default:
                        throw new Exception("Unexpected Symbol");
                }
            }
            sb.AppendLine();
            return sb.ToString();
        }
    }
}
