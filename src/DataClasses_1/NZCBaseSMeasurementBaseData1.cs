/*
 * Serializable holder for a measurement's thumbnail bitmap, attached to a measurement through its
 * SetData method.
 */
using System;
using System.Drawing;

namespace Melbelor.ZAF.Base.Service.DataClasses_1
{
	[Serializable]
	public class NZCBaseSMeasurementBaseData1
	{
		private Bitmap m_bmpThumbnail;

		public NZCBaseSMeasurementBaseData1()
		{
		}

		public Bitmap Thumbnail
		{
			get
			{
				return m_bmpThumbnail;
			}
			set
			{
				m_bmpThumbnail = value;
			}
		}
	}
}
