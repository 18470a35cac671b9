/*
 * Serializable drawing settings for measurement shapes: the shape color and whether template
 * shapes are drawn. They default to yellow and to drawing template shapes, and the setters store
 * any value without checks.
 */
using System;
using System.Drawing;

namespace Melbelor.ZAF.Base.Service.DataClasses_1
{
	[Serializable]
	public class NZCBaseSMeasurementSettingsBase1
	{
		#region Private fields

		private Color m_clrShape;
		private bool m_bDrawTemplateShapes;
		
		#endregion

		#region Constructors

		public NZCBaseSMeasurementSettingsBase1()
		{
			m_clrShape = Color.Yellow;
			m_bDrawTemplateShapes = true;
		}
		
		#endregion
		
		#region Public interface

		public Color ShapeColor
		{
			get
			{
				return m_clrShape;
			}
			set
			{
				m_clrShape = value;
			}
		}

		public bool DrawTemplateShapes
		{
			get
			{
				return m_bDrawTemplateShapes;
			}
			set
			{
				m_bDrawTemplateShapes = value;
			}
		}
		
		#endregion
	}
}
