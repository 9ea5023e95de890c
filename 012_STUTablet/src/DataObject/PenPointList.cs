/*
 * Typed list of PenPoint samples over CollectionBase; Count, Clear and enumeration come from the
 * base class.
 */
using System.Collections.Generic;

namespace STUTablet.DataObject
{
	public class PenPointList:System.Collections.CollectionBase
	{
		public void Add(PenPoint value)
		{
			InnerList.Add(value);
		}

		public void Remove(PenPoint value)
		{
			InnerList.Remove(value); 
		}

		public PenPoint this[int index]
		{
			get { return (PenPoint)InnerList[index]; }
			set { InnerList[index] = value; }
		}
	}
}
