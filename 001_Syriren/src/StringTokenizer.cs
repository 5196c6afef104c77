/*
 * Splits a string into tokens at any of the given delimiter characters; empty tokens are skipped.
 */
using System;

namespace Syriren
{
    public class StringTokenizer
    {
        private string[] m_Tokens;
        private int m_iPos = 0;

        public StringTokenizer(string source, string delimiters)
        {
            m_Tokens = source.Split(delimiters.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
        }

        public bool HasMoreTokens()
        {
            return m_iPos < m_Tokens.Length;
        }

        public string NextToken()
        {
            return m_Tokens[m_iPos++];
        }
    }
}
