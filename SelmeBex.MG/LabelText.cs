using System;
using System.Globalization;

namespace SelmeBex.MG
{
	/// <summary>
	/// The text of a number as the charts label it.
	/// </summary>
	internal class LabelText
	{
		/// <summary>
		/// Cuts, without rounding, the text after the culture's decimal separator plus precision
		/// characters, the separator counted: precision 2 turns "3.14159" into "3.1", and 0 turns
		/// it into "3". A text without the separator, such as a whole number, one with an
		/// exponent, and one too short for the cut are kept whole.
		/// </summary>
		internal static string Cut(double value,int precision)
		{
			string text = value.ToString();
			int index = text.IndexOf(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
			try
			{
				if(index != -1 && text.IndexOf("E") == -1)
				{
					text = text.Substring(0,index + precision);
				}
			}
			catch(ArgumentOutOfRangeException)
			{
			}
			return text;
		}
	}
}
