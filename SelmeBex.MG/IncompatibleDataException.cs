/*
 * An exception for X and Y double arrays that are null or of unequal or zero length. Each
 * constructor builds a text that reports each array as null or gives its length, then states the
 * rule the arrays must meet.
 */
namespace SelmeBex.MG
{
	using System;

	public class IncompatibleDataException : System.ApplicationException
	{
		private double[] x;
		private double[] y;
		/// <summary>
		/// Starts empty so each constructor can append its lines; the parameterless constructor
		/// adds only the closing rule.
		/// </summary>
		private string message = "";

		public IncompatibleDataException() : base()
		{
			message += "\n\nThe X and Y arrays must be initialized and have the same non-zero Length";
		}

		public IncompatibleDataException(double[] x, double[] y) : base()
		{
			this.x = x;
			this.y = y;
			
			if(x == null)
			{
				message += "\nX array is null.";
			}
			else
			{
				message += "\nLength of X array : " + x.Length;
			}
			if(y == null)
			{
				message += "\nY array is null.";
			}
			else
			{
				message += "\nLength of Y array : " + y.Length;				
			}
			
			message += "\n\nThe X and Y arrays must be initialized and have the same non-zero Length";
		}

		public IncompatibleDataException(double[] x, double[] compareData, string description) : base()
		{
			this.x = x;
			this.y = compareData;
			
			if(x == null)
			{
				message += "\nX array is null.";
			}
			else
			{
				message += "\nLength of X array : " + x.Length;
			}
			if(compareData == null)
			{
				// The description is quoted into this line, so a three-element array described as
				// Z gives: Length of CompareData array "Z" : 3.
				message += "\ncompareData array \"" + description + "\" is null.";
			}
			else
			{
				message += "\nLength of CompareData array \"" + description + "\" : " + y.Length;				
			}
			
			message += "\n\nThe X and CompareData arrays must be initialized and have the same non-zero Length";
		}

		public override string ToString()
		{
			return message;
		}

		/// <summary>
		/// Returns the built text instead of the base message, so callers reading Message get the
		/// array details that ToString also gives.
		/// </summary>
		public override string Message
		{
			get{return this.message;}
		}
	}
}
