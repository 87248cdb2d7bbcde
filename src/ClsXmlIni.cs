/*
 * Keeps INI-style settings in an XML file as a three-level tree: a root INI element, one child
 * element per application name, and under it one element per key whose text is the value. The
 * constructor loads the file if it exists, or else starts a document holding only an XML
 * declaration. Reads query the in-memory document, and each successful write saves the whole
 * document back to the constructor's path. For example, writing ("Db", "Host", "x") yields
 * <INI><Db><Host>x</Host></Db></INI>.
 */
using System.Xml;

public class ClsXmlIni
{
    // XmlDoc
    private XmlDocument XmlDoc;
    /// <summary>
    /// Path given to the constructor; every write saves here, which creates the file if it was
    /// missing.
    /// </summary>
    private string XmlFileName;

    ///<summary>생성자(xml파일이 없으면 새로 생성한다.)
    ///<summary>
    ///<param name="strXmlFilePath">XmlFilePath</param>
    public ClsXmlIni(string strXmlFilePath)
    {
        try
        {
            XmlFileName = strXmlFilePath;
            XmlDoc = new XmlDocument();

            // 지정한 파일이 없다면 신규로 생성을 위해
            if (!File.Exists(strXmlFilePath))
            {
                // xml선언
                XmlDeclaration xmldecl = XmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
                // Until the first write adds the INI root, every read on a new document returns
                // its default.
                XmlDoc.AppendChild(xmldecl);
            }
            else
            {
                XmlDoc.Load(strXmlFilePath);
            }
        }
        catch (System.Exception ex)
        {
            throw ex;
        }
    }

    ///<summary>파일로 부터 읽어오기
    ///<summary>
    ///<param name="strAppName">Application 명</param>
    ///<param name="strKeyName">키이름</param>
    ///<param name="strDefault">값이 없을시 대입되는 기본 값</param>
    public string GetProfileString(string strAppName, string strKeyName, string strDefault)
    {
        string strResult = strDefault;

        try
        {
            // A null or empty application or key name returns the default without touching the
            // document.
            if (string.IsNullOrEmpty(strAppName) | string.IsNullOrEmpty(strKeyName))
            {
                return strResult;
            }

            // Names are used directly as XPath child steps, so they must be valid element names or
            // the lookup throws.
            XmlElement xmlRoot = (XmlElement)XmlDoc.SelectSingleNode("INI");
            if (xmlRoot != null)
            {
                // Application명으로 접근
                XmlElement xmlAppNode = (XmlElement)xmlRoot.SelectSingleNode(strAppName);
                if (xmlAppNode != null)
                {
                    // Key명으로 접근
                    XmlElement xmlKeyNode = (XmlElement)xmlAppNode.SelectSingleNode(strKeyName);
                    // A missing section or key leaves strDefault; an existing key returns its
                    // text, which may be empty.
                    if (xmlKeyNode != null)
                    {
                        // 읽어온 값을 대입
                        strResult = xmlKeyNode.InnerText;
                    }
                }
            }
        }
        catch (System.Exception ex)
        {
            throw ex;
        }

        return strResult;
    }

    ///<summary>파일에 저장
    ///<summary>
    ///<param name="strAppName">Application 명</param>
    ///<param name="strKeyName">키이름</param>
    ///<param name="strSet">저장할 값</param>
    public bool WriteProfileString(string strAppName, string strKeyName, string strSet)
    {
        try
        {
            if (string.IsNullOrEmpty(strAppName) | string.IsNullOrEmpty(strKeyName))
            {
                return false;
            }

            XmlElement xmlRoot = (XmlElement)XmlDoc.SelectSingleNode("INI");
            if (xmlRoot == null)
            {
                xmlRoot = XmlDoc.CreateElement("INI");
                XmlDoc.AppendChild(xmlRoot);
            }

            // Application명으로 접근
            XmlElement xmlAppNode = (XmlElement)xmlRoot.SelectSingleNode(strAppName);
            if (xmlAppNode == null)
            {
                xmlAppNode = XmlDoc.CreateElement(strAppName);
                xmlRoot.AppendChild(xmlAppNode);
            }

            XmlElement xmlKeyNode = (XmlElement)xmlAppNode.SelectSingleNode(strKeyName);
            // 해당 지정 키가 없다면
            if (xmlKeyNode == null)
            {
                xmlKeyNode = XmlDoc.CreateElement(strKeyName);
                XmlText sValue = XmlDoc.CreateTextNode(strSet);
                xmlKeyNode.AppendChild(sValue);

                xmlAppNode.AppendChild(xmlKeyNode);
            }
            // 키가 존재한다면
            else
            {
                // Setting InnerText replaces whatever the key element held with a single text
                // value.
                xmlKeyNode.InnerText = strSet;
            }

            XmlDoc.Save(XmlFileName);

            return true;
        }
        catch (Exception)
        {
            // Any failure, including invalid names or a save error, returns false here, whereas
            // GetProfileString rethrows.
            return false;
        }
    }
}
