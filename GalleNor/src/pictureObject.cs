using System;

// definition of class pictureObject
namespace GalleNor
{
	public class pictureObject
	{
		private string pictureL;

		// constructor definition
		public pictureObject(System.String str1)
		{
			// PictureL returns this value unchanged; null or empty passes through unchecked.
			this.pictureL = str1;
		}  
 
		// definition of property STRING
		public String PictureL
		{

			get
			{ 
				return pictureL;
			}
		}  
}
}
