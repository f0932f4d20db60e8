/*
 * Splits a string on a delimiter string once, at construction, into a list of pieces. Count,
 * isEmpty and ElementAt then read that list without changing it.
 */
using System;
using System.Collections.Generic;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security;
using Microsoft.VisualC;

namespace renviTor
{
    public class CStringParser
    {
        private List<string> Elements;

        private CStringParser()
        {
        }
        
        /// <summary>
        /// Empty pieces between delimiters are kept, but a trailing delimiter adds no empty last
        /// piece. For example, "a,b,,c" with "," gives a, b, "", c, while "a," gives only a and an
        /// empty Data gives no elements.
        /// </summary>
        public CStringParser(string Data, string delimitor)
        {
            Elements = new List<string>();

            int nStart = 0;
            int nEnd = Data.IndexOf(delimitor, 0);
            if (-1 != nEnd)
            {
                do{
                    Elements.Add(Data.Substring(nStart

                        , nEnd - nStart));
                    nStart = delimitor.Length + nEnd;
                    nEnd = Data.IndexOf(delimitor, nStart);
                }while(-1 != nEnd);
            }

            // Adds the text after the last delimiter only if some text remains; when nStart equals
            // Data.Length, nothing is left.
            if (nStart != Data.Length)
            {
                Elements.Add(Data.Substring(nStart));
            }
        }

        public int Count()
        {
            return Elements.Count;
        }

        public bool isEmpty
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return (byte)(0 == Elements.Count ? 1 : 0) != 0;
            }
        }

        /// <summary>
        /// Indices run from 0 to Count() - 1; anything outside that range throws
        /// ArgumentOutOfRangeException from the list.
        /// </summary>
        public string ElementAt(int nIndex)
        {
            return Elements[nIndex];
        }
    }
}
