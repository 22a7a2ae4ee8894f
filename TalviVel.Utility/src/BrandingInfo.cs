using System;
using System.IO;
using System.Xml.Serialization;

namespace TalviVel.Utility
{
    /**
    * Holds branding strings.  Swaps in customer-specific strings where needed.
    **/
    [Serializable]
    public class BrandingInfo
    {
        /// <summary>
        /// Backing fields keep whatever the constructor or XmlSerializer sets; nothing here checks
        /// for null or empty strings.
        /// </summary>
        private string companyName;
        private string productName;
        private string serviceName;
        private string portalProductName;

        /// <summary>
        /// Defaults to false when the XML carries no PrivateBrand element.
        /// </summary>
        private bool privateBrand;

        /// <summary>
        /// Parameterless constructor is required by XmlSerializer to build an instance during
        /// deserialization.
        /// </summary>
        public BrandingInfo() { }

        public BrandingInfo(string companyName, string productName, string serviceName, string portalProductName, bool privateBrand)
        {
            this.companyName = companyName;
            this.productName = productName;
            this.serviceName = serviceName;
            this.portalProductName = portalProductName;
            this.privateBrand = privateBrand;
        }

        // Access:  GET / SET.
        // Usage:  Stores the current platform vendor's company name.  This name is used throughout
        // the application wherever a choice is made to use the company name as a GUI string.
        // This string is required for XML serialization/deserialization.
        [XmlElement(IsNullable=false)]
        public string CompanyName
        {
            get
            {
                return this.companyName;
            }
            set
            {
                this.companyName = value;
            }
        }

        // Access:  GET / SET.
        // Usage:  Stores the current platform vendor's product name.  This name is used throughout
        // the application wherever a choice is made to use the product name as a GUI string.
        // This string is required for XML serialization/deserialization.
        [XmlElement(IsNullable=false)]
        public string ProductName
        {
            get
            {
                return this.productName;
            }
            set
            {
                this.productName = value;
            }
        }

        // Access:  GET / SET.
        // Usage:  Stores the current platform vendor's service name.  This name is used throughout
        // the application wherever a choice is made to use the service name as a GUI string.
        // This string is required for XML serialization/deserialization.
        [XmlElement(IsNullable=false)]
        public string ServiceName
        {
            get
            {
                return this.serviceName;
            }
            set
            {
                this.serviceName = value;
            }
        }

        // Access:  GET / SET.
        // Usage:  Stores the current platform vendor's portal product name.
        // This string is required for XML serialization/deserialization.
        [XmlElement(IsNullable=false)]
        public string PortalProductName
        {
            get
            {
                return this.portalProductName;
            }
            set
            {
                this.portalProductName = value;
            }
        }

        // Access:  GET / SET.
        // Default:  False.
        // Usage:  Stores a flag indicating whether or not the user of this software is operating
        // with a private-labeled client.  This value is required for XML serialization/deserialization.
        [XmlElement(IsNullable=false)]
        public bool PrivateBrand
        {
            get
            {
                return this.privateBrand;
            }
            set
            {
                this.privateBrand = value;
            }
        }

        // Return an instance of the BrandingInfo object.
        // Currently, it accepts the path of the branding info file that contains xml and deserialize it
        // No validation is done in this function
        public static BrandingInfo serialize(string file)
        {
            // Null result means the file is missing, could not be opened or did not deserialize;
            // callers must handle null.
            BrandingInfo info = null;
            // Built before the existence check, so the serializer cost is paid even when the file
            // is absent.
            XmlSerializer serializer = new XmlSerializer(typeof(BrandingInfo));
            if (File.Exists(file))
            {
                FileStream fs = null;
                try
                {
                    // File.Open shares nothing, so a file that another handle holds open fails
                    // here.
                    fs = File.Open(file, FileMode.Open, FileAccess.Read);
                }
                catch
                {
                    // Open failures such as locked files or denied access are swallowed and
                    // reported as null.
                    return null;
                }
                try
                {
                    // Any deserialization error is swallowed, leaving info null; a partly valid
                    // file never yields a partial object.
                    info = (BrandingInfo)serializer.Deserialize(fs);
                }
                catch { }
                finally
                {
                    // Runs on both success and failure, so the stream is released either way.
                    fs.Close();
                }
            }
            return info;
        }
    }
}
