using System;

// definition of class newsObject
namespace GalleNor
{
	public class newsObject
	{
		private string stringMember;

		// constructor definition
		public newsObject(System.String str1)
		{
			// Stored as given, null included; with no setter it stays fixed after construction.
			this.stringMember = str1;
		}  
 
		// definition of property STRING
		public String StringMember
		{

			get
			{ 
				return stringMember;
			}
		}  
}
}
