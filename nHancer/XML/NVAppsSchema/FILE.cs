/*
 * These are XmlSerializer mapping types for a document whose root FILE holds an INFO element and a
 * PROFILESET element. Each PROFILE under PROFILESET holds repeated APPLICATION and PROPERTY
 * elements, some text child elements and some attributes. Every value is kept as a string, so
 * callers must do any number or flag parsing.
 */
using System;
using System.Xml.Serialization;


namespace nHancer.XML.NVAppsSchema
{
    /// <summary>
    /// The root element takes the class name FILE and has no namespace.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class FILE
    {
        /// <summary>
        /// Maps the INFO child element to this field, without a namespace prefix, despite the
        /// field's own name.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("INFO", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public FILEINFO FILEINFO;

        [System.Xml.Serialization.XmlElementAttribute("PROFILESET", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public FILEPROFILESET PROFILESET;
    }

    public class FILEINFO
    {

        /// <summary>
        /// Number and Version are read from attributes of the same name on INFO.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Number;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Version;
    }

    /// <summary>
    /// Holds the attributes of one PROPERTY element; Value and Default stay raw strings.
    /// </summary>
    public class FILEPROFILESETPROFILEPROPERTY
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Label;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Value;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Itemtype;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Default;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string OS_TYPE;
    }

    public class FILEPROFILESETPROFILEAPPLICATION
    {

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Label;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Launcher;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string OS_TYPE;
    }

    public class FILEPROFILESET
    {
        /// <summary>
        /// An array marked as an element means repeated PROFILE elements sit directly under
        /// PROFILESET with no wrapper, and the field is null when none appear.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("PROFILE", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public FILEPROFILESETPROFILE[] PROFILE;
    }

    public class FILEPROFILESETPROFILE
    {
        /// <summary>
        /// APPLICATION and PROPERTY elements repeat flat inside PROFILE in the same way.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("APPLICATION", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public FILEPROFILESETPROFILEAPPLICATION[] APPLICATION;

        [System.Xml.Serialization.XmlElementAttribute("PROPERTY", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public FILEPROFILESETPROFILEPROPERTY[] PROPERTY;

        /// <summary>
        /// These text fields map to child elements named after each field.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute()]
        public string Description;

        [System.Xml.Serialization.XmlElementAttribute()]
        public string Manual;

        [System.Xml.Serialization.XmlElementAttribute()]
        public string Customized;

        [System.Xml.Serialization.XmlElementAttribute()]
        public string Shadowed;

        [System.Xml.Serialization.XmlElementAttribute()]
        public string FoundOnSystem;

        /// <summary>
        /// Label, OS_TYPE and Itemtype are attributes on the PROFILE element itself.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Label;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string OS_TYPE;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Itemtype;
    }
}
