/*
 * Splits a string on a delimiter string into a list of pieces, exposed through a count, an
 * emptiness check and indexed access.
 */
namespace renviTor
{
	using Std;
	using System;
	using System.Collections.Generic;

	public class CStringParser
	{
		private List<String> Elements;

		private CStringParser()
		{
		}

		public CStringParser(String Data, String delimitor)
		{
			this.Elements = new List<String>();
			Int32 startIndex = 0;
			Int32 foundIndex = -1;
			do
			{
				foundIndex = Data.IndexOf(delimitor, startIndex);
				if (-1 == foundIndex)
				{
					// A trailing delimiter adds no final empty piece, but inner empties stay:
					// "a,," with "," gives "a" and "".
					if (startIndex != Data.Length)
					{
						this.Elements.Add(Data.Substring(startIndex));
					}
				}
				else
				{
					this.Elements.Add(Data.Substring(startIndex, foundIndex - startIndex));
					// Skips the whole delimiter, so multi-character delimiters work.
					startIndex = foundIndex + delimitor.Length;
				}
			}
			while (-1 != foundIndex);
		}

		public Int32 Count()
		{
			return this.Elements.Count;
		}

		public Boolean isEmpty
		{
			get
			{
				return 0 == this.Elements.Count;
			}
		}

		public String ElementAt(Int32 nIndex)
		{
			return this.Elements[nIndex];
		}
	}
}
