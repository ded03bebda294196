/*
 * Defines the XML shape for the list of selectable motor types, each entry holding an id and a
 * description.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace TalveNia.MotorSelect
{
    /// <summary>
    /// a list of all possible motor types
    /// </summary>
    [Serializable]
    [XmlType("AvailableMotors")]
    public class MotorTypes
    {
        /// <summary>
        /// Entries are written as repeated Motor elements directly under AvailableMotors, with no
        /// wrapping list element.
        /// </summary>
        [XmlElement("Motor")]
        public List<MotorTypeInfo> Motor;

        public MotorTypes()
        {
            Motor = new List<MotorTypeInfo>();
        }

    }

    [Serializable]
    public class MotorTypeInfo
    {
        public long MotorTypeID;

        public string MotorTypeDesc;

        public MotorTypeInfo()
        {
            
        }
    }
}
