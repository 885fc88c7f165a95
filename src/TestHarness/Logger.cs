using System;
using System.Xml;

namespace TestHarness
{
    public class Logger : ILogger
    {
        /// <summary>
        /// Static, so every Logger instance appends to one shared XML tree, and all entries end up
        /// in the same output.
        /// </summary>
        private static XmlDocument doc = null;
        public Logger()
        {
            // Later constructions keep the existing document rather than resetting it.
            if(doc != null)
                return;
            doc = new XmlDocument();
            XmlNode docNode = doc.CreateXmlDeclaration("1.0", null, null);
            doc.AppendChild(docNode);
            XmlNode testDataNode = doc.CreateElement("TestData");
            doc.AppendChild(testDataNode);
        }

        public void log(string tag, string body)
        {
            // Each entry becomes a child of the TestData root with the body as its text; for
            // example, log("error", "x") adds <error>x</error>.
            XmlNode parent = doc.DocumentElement;
            XmlNode node = doc.CreateElement(tag);
            node.AppendChild(doc.CreateTextNode(body));
            parent.AppendChild(node);
        }

        public void write(string fileName)
        {
            XmlWriter writer = new XmlTextWriter(fileName, System.Text.Encoding.ASCII);
            doc.WriteContentTo(writer);
            writer.Close();
        }

        public void writeErrors()
        {
          // FirstChild is the text node that log attaches to each entry.
          XmlNodeList errorList = doc.GetElementsByTagName("error");
          foreach(XmlNode node in errorList)
          {
              Console.Write("\n  Error: {0}", node.FirstChild.Value);
          }
        }

        public XmlDocument document()
        {
            // Returns the shared document itself, so a caller's edits show up in later write
            // calls.
            return doc;
        }

    }  // class Logger
}  // namespace TestHarness
