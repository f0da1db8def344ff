using System;
using System.Windows.Forms;
using Microsoft.VisualBasic.ApplicationServices;
using System.Globalization;

namespace LMView
{
    static class Program
    {
        private static void StartupNextInstanceHandler(object sender,
                                                       StartupNextInstanceEventArgs e)
        {

            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
        }


        [STAThread]
        static void Main()
        {
            try
            {
                // InvariantCulture is read-only, so it is cloned before its date patterns are
                // changed. Numbers keep invariant rules with '.' as the decimal point, which the
                // Convert calls in ReadXMLFile parse against.
                CultureInfo ClientCulture = (CultureInfo)CultureInfo.InvariantCulture.Clone();


                ClientCulture.DateTimeFormat.DateSeparator = "-";
                ClientCulture.DateTimeFormat.TimeSeparator = ":";
                // Short dates print as day-month-year with dashes, and times use a 24-hour clock.
                ClientCulture.DateTimeFormat.ShortDatePattern = "dd-MM-yyyy";
                ClientCulture.DateTimeFormat.LongTimePattern = "HH:mm:ss";
                ClientCulture.DateTimeFormat.ShortTimePattern = "HH:mm";


                // This covers threads created later. The main thread already exists, so it is set
                // explicitly below; CurrentUICulture is left unchanged.
                CultureInfo.DefaultThreadCurrentCulture = ClientCulture;

                System.Threading.Thread.CurrentThread.CurrentCulture = ClientCulture;


                // Element 0 is the executable path, and the whole array is passed on as the
                // command line.
                string[] s = Environment.GetCommandLineArgs();


                SingleInstanceController controller = new SingleInstanceController();
                // Run blocks until the main form closes. Because IsSingleInstance is set, a second
                // launch hands over to the running instance and exits.
                controller.Run(s);

            }
            catch (Exception except)
            {
                // Catches exceptions that reach Main from startup or the message loop. The app
                // ends after the message box.
                MessageBox.Show("AppsError : " + except.Message + " : " + except.ToString());
              
            }
        }
        



    }



	/// <summary>
	/// Loads the whole document up front. Load errors are rethrown with the message only.
	/// </summary>
	internal class ReadXMLFile {
        #region Variables

        private System.Xml.XmlReader xmlReader;
        private System.Xml.XmlDocument xmlDoc;
		
        #endregion
        #region Construction

        public ReadXMLFile(System.Xml.XmlReader xmlReader) {


            try {
                this.xmlReader = xmlReader;
                xmlDoc = new System.Xml.XmlDocument();
                xmlDoc.Load(xmlReader);
            }
            catch (Exception e) {
                throw new Exception(e.Message);

            }
        }
	

        #endregion
        #region ReadNodeValues

        public System.Collections.ArrayList ReadNodeValues(string node1, string node2)
        {
            System.Collections.ArrayList aList = new System.Collections.ArrayList();
            // GetElementsByTagName matches node1 at any depth, but node2 is looked for only among
            // its direct children.
            System.Xml.XmlNodeList node1List = xmlDoc.GetElementsByTagName(node1);

            foreach (System.Xml.XmlNode node in node1List)
            {
                System.Xml.XmlNodeList nodelist = node.ChildNodes;

                foreach (System.Xml.XmlNode node2List in nodelist)
                {
                    if (node2List.Name == node2)
                        aList.Add(node2List.InnerText);
                }
            }
            return aList;
        }
        public System.Collections.Generic.List<int> ReadNodeValueLst(string node1, string node2, string node3) {
            System.Collections.Generic.List<int> bList = new System.Collections.Generic.List<int>();
            System.Xml.XmlNodeList node1List = xmlDoc.GetElementsByTagName(node1);

            foreach (System.Xml.XmlNode node in node1List) {
                System.Xml.XmlNodeList nodelist = node.ChildNodes;

                foreach (System.Xml.XmlNode node2List in nodelist) {
                    if (node2List.Name == node2) {
                        foreach(System.Xml.XmlNode node3List in node2List) {
                            if (node3List.Name == node3) {
                                // Throws FormatException on non-numeric text. Parsing follows the
                                // thread culture set in Main.
                                bList.Add(Convert.ToInt32(node3List.InnerText));
                            }
                        }
                        
                    }
                }
            }
            return bList;
        }
        public System.Collections.Generic.List<double> ReadNodeValueDoubleLst(string node1, string node2, string node3) {
            System.Collections.Generic.List<double> bList = new System.Collections.Generic.List<double>();
            System.Xml.XmlNodeList node1List = xmlDoc.GetElementsByTagName(node1);

            foreach (System.Xml.XmlNode node in node1List) {
                System.Xml.XmlNodeList nodelist = node.ChildNodes;

                foreach (System.Xml.XmlNode node2List in nodelist) {
                    if (node2List.Name == node2) {
                        foreach (System.Xml.XmlNode node3List in node2List) {
                            if (node3List.Name == node3) {
                                bList.Add(Convert.ToDouble(node3List.InnerText));
                            }
                        }

                    }
                }
            }
            return bList;
        }

        //
        // Summary:
        //     Returns the value for nodes1, node2
        //
        // Parameters:
        //   node1:
        //     node which is to be searched
        //
        //   node2:
        //     node which is to be searched
        //
        // Returns:
        //     The text of the last matching node2 below node1
        public string ReadNodeValue(string node1, string node2)
        {
            string sResult = "";

            System.Xml.XmlNodeList node1List = xmlDoc.GetElementsByTagName(node1);

            foreach (System.Xml.XmlNode node in node1List)
            {
                System.Xml.XmlNodeList nodelist = node.ChildNodes;

                foreach (System.Xml.XmlNode node2List in nodelist)
                {
                    if (node2List.Name == node2)
                        sResult = node2List.InnerText;
                }
            }

            return sResult;
        }

        //
        // Summary:
        //     Returns the values for node1
        //
        // Parameters:
        //   node1:
        //     Full xml block name
        //
        // Returns:
        //     The text of the first node1, or an empty string
        public string ReadNodeValue(string node1)
        {
            string sResult = "";
            System.Xml.XmlNodeList node1List = xmlDoc.GetElementsByTagName(node1);

            if (node1List.Count == 0)
                return "";

            System.Xml.XmlNode Node = node1List[0];

            sResult = Node.InnerText;

            return sResult;
        }

        //
        // Summary:
        //     Returns the specified XmlElement as an XmlElement.
        //
        // Parameters:
        //   Name:
        //     Element name to be searched.
        //
        // Returns:
        //     The specified XmlElement as an XmlElement
        private System.Xml.XmlElement getElementByName(string Name)
        {
            //get and send the element
            System.Xml.XmlNodeList node1List = xmlDoc.GetElementsByTagName(Name);
            // XmlNodeList returns null for an index past the end, so a missing element yields null
            // instead of an exception.
            System.Xml.XmlElement Element = (System.Xml.XmlElement)node1List[0];

            return Element;
        }

        //
        // Summary:
        //     Checkes whether the specified XmlElement exists or not.
        //
        // Parameters:
        //   Name:
        //     Element name to be searched.
        //
        // Returns:
        //     True or False
        public bool isElementPresent(string nodeName)
        {
            if (getElementByName(nodeName) == null)
                return false;
            else
                return true;
        }

        // <summary>
        // Returns the specified parentnode with child node as an XmlElement.
        // </summary>
        // <param name="parentNodeName">
        //     Parent Nodename
        // </param>
        // <param name="nodeName">
        //     Node name to be searched.
        // </param>
        // <returns>
        //     The specified node as an XmlElement.
        // </returns>
        private System.Xml.XmlElement getElementByName(string parentNodeName, string nodeName)
        {
            //get and send the element
            System.Xml.XmlElement parentElement = getElementByName(parentNodeName);

            System.Xml.XmlNodeList node1List = xmlDoc.GetElementsByTagName(nodeName);
            System.Xml.XmlElement Element = (System.Xml.XmlElement)node1List[0];

            return Element;
        }

        //
        // Summary:
        //     Checks whether the given nodename exsist or not in complete xml.
        //
        // Parameters:
        //   parentNodeName:
        //     Parent nodename
        //
        //   nodeName:
        //     Node to be search.
        //
        // Returns:
        //     true or false
        public bool isElementPresent(string parentNodeName, string nodeName) {
            //get and send the element
            if (getElementByName(parentNodeName, nodeName) == null)
                return false;
            else
                return true;
        }
        #endregion
    }
}
