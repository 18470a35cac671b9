/*
 * Holds the shape data of a measurement: the shape type, the shape's points and its bounding
 * rectangle. An ID and a subject are passed on to the base measurement.
 */
namespace Melbelor.ZAF.Base.Service {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using Melbelor.ZAF.Base.Service.DataClasses_1;

    [Serializable]
    public abstract class NZCBaseSShapeMeasurementBase1 : NZCBaseSMeasurementBase1 {
        private ShapeType m_eShapeType;
        private List<Point> m_lstShapePoints;
        private Rectangle m_rectShapeBounds;

        public NZCBaseSShapeMeasurementBase1(long lID, NZCBaseSSubjectBase1 subject) : base(lID, subject) {
            m_lstShapePoints = new List<Point>();
        }

        public ShapeType ShapeType {
            get {
                return m_eShapeType;
            }
            set {
                m_eShapeType = value;
            }
        }

        /// <summary>
        /// The list is created once in the constructor and has no setter, so callers fill or clear
        /// it in place.
        /// </summary>
        public List<Point> ShapePoints {
            get {
                return m_lstShapePoints;
            }
        }

        public Rectangle ShapeBounds {
            get {
                return m_rectShapeBounds;
            }
            set {
                m_rectShapeBounds = value;
            }
        }
    }
}
