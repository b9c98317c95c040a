using System;
using System.Xml;
using TELVEVIO.CCW.Logger;
using TELVEVIO.CCW.MSP.PackageToolBase;

namespace TELVEVIO.CCW.MSP.PackageHelpMgr
{
    /// <summary>
    /// Help Content Setup Parser.
    /// </summary>
    public class HelpContentSetupParser : IHelpContentSetupParser
    {
        /// <summary>
        /// The name of body node
        /// </summary>
        private const string BODY_NODE = "body";

        /// <summary>
        /// The name of div node
        /// </summary>
        private const string DIV_NODE = "div";

        /// <summary>
        /// The attribute name of class
        /// </summary>
        private const string DIV_NODE_CLASS_ATTRIBUTE = "class";

        /// <summary>
        /// The class name of details
        /// </summary>
        private const string DIV_NODE_CLASS_ATTRIBUTE_VALUE_DETAIL = "details";

        /// <summary>
        /// The class name of package-list
        /// </summary>
        private const string DIV_NODE_CLASS_ATTRIBUTE_VALUE_PACKAGELIST = "package-list";

        /// <summary>
        /// The name of vendor 
        /// </summary>
        private const string HELP_DETAIL_VENDOR = "vendor";

        /// <summary>
        /// The name of locale, it's attribute of class
        /// </summary>
        private const string HELP_DETAIL_LOCALE = "locale";

        /// <summary>
        /// The name of product, it's attribute of class
        /// </summary>
        private const string HELP_DETAIL_PRODUCT = "product";

        /// <summary>
        /// The name of name, it's attribute of class
        /// </summary>
        private const string HELP_DETAIL_NAME = "name";

        /// <summary>
        /// The name of span node
        /// </summary>
        private const string SPAN_NODE = "span";

        /// <summary>
        /// The name of class in span node
        /// </summary>
        private const string SPAN_NODE_CLASS_ATTRIBUTE = "class";

        /// <summary>
        /// The name of a node
        /// </summary>
        private const string A_NODE = "a";

        /// <summary>
        /// The name of href, it's an attribute of a node
        /// </summary>
        private const string A_NODE_HREF_ATTRIBUTE = "href";

        /// <summary>
        /// Gets or sets the XmlDoc.
        /// </summary>
        protected XmlDocument XmlDoc { get; set; }

        /// <summary>
        /// Gets or sets the XmlDoc Name.
        /// </summary>
        protected string XmlDocName { get; set; }

        /// <summary> 
        /// Gets or sets Logger. 
        /// </summary> 
        private ICCWLogger Logger { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="HelpContentSetupParser"/> class.
        /// </summary>
        public HelpContentSetupParser()
        {
            XmlDoc = new XmlDocument();
            // With a null resolver, external DTDs and entities in the setup file are not fetched
            // while it is loaded.
            XmlDoc.XmlResolver = null;
            Logger = MSPPkgLogger.GetInstallLogger();
        }

        /// <summary>
        /// load the XML format file 
        /// </summary>
        /// <param name="helpContentSetupFullPath">Help Content Setup file path</param>
        /// <returns>Success or not</returns>
        protected virtual bool Load(string helpContentSetupFullPath)
        {
            // Null, empty and whitespace paths are rejected. The log message then shows the blank
            // value itself.
            if (string.IsNullOrWhiteSpace(helpContentSetupFullPath))
            {
                Logger.ErrorFormat("{0} is empty.", helpContentSetupFullPath);
                return false;
            }

            try
            {
                // Any load or parse error is logged and turned into false. Callers only see a null
                // result.
                XmlDoc.Load(helpContentSetupFullPath);
            }
            catch (Exception e)
            {
                Logger.ErrorFormat(
                    "Load Help Content Setup file failed : {0}",
                    e.Message);
                return false;
            }

            // Set only after a successful load, so it keeps the previous path when a load fails.
            XmlDocName = helpContentSetupFullPath;

            return true;
        }
        
        /// <summary>
        /// Get detail info of Help package from Help Content Setup file
        /// </summary>
        /// <param name="helpContentSetupFullPath">Help Content Setup file path</param>
        /// <returns>Returns Help detail info</returns>
        public MSHAHelpFileDetailInfo GetHelpMSHAFileDetailInfo(string helpContentSetupFullPath)
        {
            // Each call reloads the file into the same XmlDocument, replacing whatever was parsed
            // before.
            if (!Load(helpContentSetupFullPath))
            {
                return null;
            }

            // The first body div whose class is "details", compared ignoring case.
            XmlNode xmlDetailDivNode = GetDivNodeByClassAttributeValue(DIV_NODE_CLASS_ATTRIBUTE_VALUE_DETAIL);

            // get detail div node
            if (xmlDetailDivNode == null)
            {
                Logger.Error("Get div node of detail from Help Content Setup file failed.");

                return null;
            }

            XmlNodeList xmlDetailSpanNodeList = GetMSPXMLFileNodeMgr().GetNodeListByNodeName(
                xmlDetailDivNode,
                SPAN_NODE);

            // A details div with no span descendants yields null rather than an empty detail
            // object.
            if (xmlDetailSpanNodeList.Count == 0)
            {
                Logger.ErrorFormat(
                    "Get div node list failed.");

                return null;
            }

            // generate detail info
            return GetSpanNodeClassAttriValue(xmlDetailSpanNodeList);           
        }

        /// <summary>
        /// Get package detail info of Help package from help content setup file
        /// </summary>
        /// <param name="helpContentSetupFullPath">Help Content Setup file path</param>
        /// <returns>Returns Help package detail info</returns>
        public MshaHelp GetHelpPackageDetailInfo(string helpContentSetupFullPath)
        {
            if (!Load(helpContentSetupFullPath))
            {
                return null;
            }

            // The first body div whose class is "package-list", compared ignoring case.
            XmlNode xmlPkgListDivNode = GetDivNodeByClassAttributeValue(DIV_NODE_CLASS_ATTRIBUTE_VALUE_PACKAGELIST);

            if (xmlPkgListDivNode == null)
            {
                Logger.Error("Get div node of package-list from Help Content Setup file failed.");

                return null;
            }

            // get div node under node package-list
            XmlNodeList xmlPkgListDivNodeList = GetMSPXMLFileNodeMgr().GetNodeListByNodeName(
                xmlPkgListDivNode,
                DIV_NODE);

            if (xmlPkgListDivNodeList.Count == 0)
            {
                Logger.ErrorFormat(
                    "Get div node list failed under package-list node.");

                return null;
            }

            // generate Help package detail info
            return GetMSHAHelpPackageDetailInfo(xmlPkgListDivNodeList[0]);
        }

        /// <summary>
        /// Generate detail info of Help package
        /// </summary>
        /// <param name="divNode">div node contained span node</param>
        /// <returns>Returns detail info of Help package</returns>
        private MshaHelp GetMSHAHelpPackageDetailInfo(XmlNode divNode)
        {
            var helpPkgDetail = new MshaHelp();
            
            // find span node in div node
            helpPkgDetail.SpanClassValue = GetMSPXMLFileNodeMgr().GetChildValueByName(divNode, SPAN_NODE);

            //find a node in div node
            XmlNode aNode = GetMSPXMLFileNodeMgr().GetChildNodeByName(divNode, A_NODE);
            // A package div without an anchor yields null, even though the span value was already
            // read.
            if (aNode == null)
            {
                Logger.ErrorFormat(
                    "Get a node failed under div package node.");

                return null;
            }

            helpPkgDetail.AClassHrefAttribute = GetMSPXMLFileNodeMgr().GetAttributeValue(aNode, A_NODE_HREF_ATTRIBUTE);
            // InnerText joins all text under the anchor, including any nested elements.
            helpPkgDetail.AClassValue = aNode.InnerText;

            return helpPkgDetail;
        }

        /// <summary>
        /// Get detail info from span nodes
        /// </summary>
        /// <param name="xmlDetailSpanNodeList">span nodes that contained detail info</param>
        /// <returns>Returns detail info</returns>
        private MSHAHelpFileDetailInfo GetSpanNodeClassAttriValue(XmlNodeList xmlDetailSpanNodeList)
        {
            var helpDetail = new MSHAHelpFileDetailInfo();

            foreach (XmlNode xmlDetailSpanNode in xmlDetailSpanNodeList)
            {
                if (xmlDetailSpanNode.Attributes != null
                    && xmlDetailSpanNode.Attributes.GetNamedItem(SPAN_NODE_CLASS_ATTRIBUTE) != null)
                {
                    // Unlike the div lookup, this match is case-sensitive. A class such as
                    // "Vendor" is skipped.
                    switch (xmlDetailSpanNode.Attributes.GetNamedItem(SPAN_NODE_CLASS_ATTRIBUTE).Value)
                    {
                        case HELP_DETAIL_VENDOR:
                            // If the same class appears more than once, the last span wins.
                            helpDetail.Vendor = xmlDetailSpanNode.InnerText;

                            break;

                        case HELP_DETAIL_PRODUCT:
                            helpDetail.Product = xmlDetailSpanNode.InnerText;

                            break;

                        case HELP_DETAIL_LOCALE:
                            helpDetail.Locale = xmlDetailSpanNode.InnerText;

                            break;

                        // The span class "name" fills the Name property, which unregistering uses
                        // as the media book list.
                        case HELP_DETAIL_NAME:
                            helpDetail.Name = xmlDetailSpanNode.InnerText;

                            break;
                    }
                }
            }

            return helpDetail;
        }

        /// <summary>
        /// Get the Div Node By Class Attribute Value.
        /// </summary>
        /// <param name="classValue">Attibute class value name</param>
        /// <returns>The Div Node</returns>
        private XmlNode GetDivNodeByClassAttributeValue(string classValue)
        {
            // get body node from XML file
            XmlNode xmlBodyNode = GetMSPXMLFileNodeMgr().GetChildNodeByName(XmlDoc.DocumentElement, BODY_NODE);
            if (xmlBodyNode == null)
            {
                Logger.Error("Get body node from Help Content Setup file failed.");

                return null;
            }

            // get div node under node body
            XmlNodeList xmlBodyDivNodeList = GetMSPXMLFileNodeMgr().GetNodeListByNodeName(xmlBodyNode, DIV_NODE);
            if (xmlBodyDivNodeList.Count == 0)
            {
                Logger.ErrorFormat(
                    "Get div node list failed.");

                return null;
            }

            // find attribute by class value
            XmlNode xmlDetailDivNode = null;
            // The first matching div wins. Later divs with the same class are ignored.
            foreach (XmlNode xmlBodyDivNode in xmlBodyDivNodeList)
            {
                if (xmlBodyDivNode.Attributes != null
                    && xmlBodyDivNode.Attributes.GetNamedItem(DIV_NODE_CLASS_ATTRIBUTE) != null
                    && string.Equals(xmlBodyDivNode.Attributes.GetNamedItem(DIV_NODE_CLASS_ATTRIBUTE).Value,
                                     classValue,
                                     StringComparison.OrdinalIgnoreCase))
                {
                    // get div node
                    xmlDetailDivNode = xmlBodyDivNode;
                    break;
                }
            }

            if (xmlDetailDivNode == null)
            {
                Logger.ErrorFormat(
                    "Get div node of {0} from Help Content Setup file failed.",
                    classValue);

                return null;
            }

            return xmlDetailDivNode;
        }

        /// <summary>
        /// Gets the MSP XML File Node Manager
        /// </summary>
        /// <returns>The MSP XML File Node Manager</returns>
        protected IMSPXMLFileNodeManager GetMSPXMLFileNodeMgr()
        {
            return new MSPXMLFileNodeManager();
        }
    }
}
