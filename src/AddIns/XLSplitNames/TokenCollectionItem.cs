/*
 * Pairs a token's text with its TokenValueType class. Both properties keep public setters, so
 * either can be changed after the constructor sets them.
 */
using System;

namespace AddinExpress.AddIns.XLSplitNames
{
    internal class TokenCollectionItem
    {
        public TokenCollectionItem(string AValue, TokenValueType ATokenType)
        {
            TokenValue = AValue;
            TokenType = ATokenType;
        }
        public String TokenValue
        {
            get;
            set;
        }
        public TokenValueType TokenType
        {
            get;
            set;
        }
    }
}
