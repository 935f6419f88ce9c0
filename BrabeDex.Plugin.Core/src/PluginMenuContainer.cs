/*
 * Builds the ribbon customUI markup for the host from the tab elements that each assembly's
 * IPluginMenu type emits, inserted into a base menu read from a .Menu XML file next to this
 * assembly. The combined document then passes through MergeTabAndGroup, which folds tabs and
 * groups that share an id, and through SortXMLDocByTab and SortXMLDocByGroup, which order by
 * index. StandardizationMenuDocument then moves visible and enabled values into the static
 * PluginRibbon.VisibleState and EnableState tables and swaps them for callback attributes. Entries
 * in those tables are added or overwritten but never cleared here. An exception that reaches
 * InitMenuProcess's outer catch yields an empty string.
 */
using BrabeDex.Common;
using Founder.Proofread.Log;
using FrameWork.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

namespace BrabeDex.Plugin.Core
{
    public class PluginMenuContainer : PluginMenu
    {
        /// <summary>
        /// Builds markup from one assembly file named relative to the base directory. An empty or
        /// null name falls through to the full scan of the plugin list.
        /// </summary>
        public override string InitMenu(string assemblyName)
        { 
            return InitMenuProcess(assemblyName);
        }

        /// <summary>
        /// Loads every library listed in BrabeDex.Main.Plugin.xml and builds the complete ribbon
        /// markup.
        /// </summary>
        public override string InitMenu()
        {
            return InitMenuProcess(string.Empty);
        }
        /// <summary>
        /// 通过接口实现对象的扫描和加载菜单
        /// </summary>
        /// <returns></returns>
        private string InitMenuProcess(string assName)
        {
            Logger.LogAppInfo("开始加载插件对应的界面。" + assName);
            FileSetting.GetPropertiesByAuthorization();
            try
            {
                XmlDocument newMenuXmlDocument = null;
                // The list is parsed in both branches, so a missing or malformed plugin list fails
                // the whole call even when only one assembly is named.
                XDocument plugens = XDocument.Parse(FrameWork.Common.XmlOpration.FindContent(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BrabeDex.Main.Plugin.xml")));
                FileSetting.GetSetting("UserLogin", StringDefinition.UserType);

                if (!string.IsNullOrEmpty(assName))
                {
                    string assNameOne = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, assName);
                    // A missing file returns empty markup before any loading is tried.
                    if (!File.Exists(assNameOne))
                    {
                        return string.Empty;
                    }
                    Assembly assembly = Assembly.LoadFrom(assNameOne);
                    Logger.LogAppInfo(string.Format("开始加载插件:{0}", assNameOne));
                    foreach (Type aType in assembly.GetTypes())
                    {
                        // Only the first IPluginMenu type in the assembly contributes; the break
                        // below ends the scan.
                        if (aType.GetInterface("IPluginMenu") != null)
                        {
                            Logger.LogAppInfo(aType.FullName);
                            XmlDocument menuXmlDocument = new XmlDocument();
                            // The provider's InitMenu string must be well-formed XML, or LoadXml
                            // throws. In this branch that exception reaches the outer catch and
                            // empties the whole result.
                            menuXmlDocument.LoadXml(((IPluginMenu)assembly.CreateInstance(aType.FullName)).InitMenu());
                            XmlNamespaceManager nsmgr = new XmlNamespaceManager(menuXmlDocument.NameTable);
                            nsmgr.AddNamespace("c", "http://schemas.microsoft.com/office/2006/01/customui");

                            // The base document is created on the first provider found. If no
                            // assembly yields one it stays null, the later pipeline steps fail,
                            // and the outer catch returns an empty string.
                            if (newMenuXmlDocument == null)
                            {
                                newMenuXmlDocument = CreatBaseMenu();
                            }

                            XmlNode tabs = newMenuXmlDocument.DocumentElement.SelectSingleNode("//c:tabs", nsmgr);
                            // Selects every tab anywhere in the provider's markup. ImportNode with
                            // a deep copy is needed because a node of one XmlDocument cannot be
                            // appended into another.
                            XmlNodeList tabXmlNodeList = menuXmlDocument.DocumentElement.SelectNodes("//c:tab", nsmgr);
                            for (int i = 0; i < tabXmlNodeList.Count; i++)
                            {
                                XmlNode impNode = newMenuXmlDocument.ImportNode(tabXmlNodeList[i], true);
                                tabs.AppendChild(impNode);
                            }
                            break;
                        }
                    }
                }
                else
                {
                    // The setting is split on '|' with empty parts kept, and the part count
                    // decides the settings button label below.
                    string[] moduleVisibleList = GetModuleName(FileSetting.GetSystemSetting("ModuleFHCB"));
                    foreach (XElement xePlugin in plugens.Element("Plugins").Elements("Plugin"))
                    {
                        string assemblyName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, xePlugin.Value);
                        Logger.LogAppInfo(string.Format("加载插件:{0}", assemblyName));
                        // Listed assemblies that do not exist are skipped, leaving only the log
                        // line.
                        if (File.Exists(assemblyName))
                        {
                            // This guard is per assembly: a failing assembly is logged, the scan
                            // moves to the next listed entry, and tabs already imported are kept.
                            try
                            {
                                Assembly assembly = Assembly.LoadFrom(assemblyName);
                                foreach (Type aType in assembly.GetTypes())
                                {
                                    if (aType.GetInterface("IPluginMenu") != null)
                                    {
                                        XmlDocument menuXmlDocument = new XmlDocument();
                                        menuXmlDocument.LoadXml(((IPluginMenu)assembly.CreateInstance(aType.FullName)).InitMenu());
                                        XmlNamespaceManager nsmgr = new XmlNamespaceManager(menuXmlDocument.NameTable);
                                        nsmgr.AddNamespace("c", "http://schemas.microsoft.com/office/2006/01/customui");

                                        if (newMenuXmlDocument == null)
                                        {
                                            newMenuXmlDocument = CreatBaseMenu();
                                        }

                                        {
                                            // A UserSet button in the provider's markup gets a
                                            // trailing '*' when the module setting has more than
                                            // two parts. For example, 'a|b|c' gives three parts
                                            // and yields '设置*', and StandardizationMenuDocument
                                            // later turns that '*' into a line break.
                                            XmlElement ele = (XmlElement)menuXmlDocument.SelectSingleNode("//c:button[@id='UserSet']", nsmgr);
                                            if(ele!=null)
                                            {
                                                if (moduleVisibleList.Length > 2)
                                                {
                                                    ele.SetAttribute("label", "设置*");
                                                }
                                                else
                                                {
                                                    ele.SetAttribute("label", "设置");
                                                }
                                            }
                                        }

                                        XmlNode tabs = newMenuXmlDocument.DocumentElement.SelectSingleNode("//c:tabs", nsmgr);
                                        XmlNodeList tabXmlNodeList = menuXmlDocument.DocumentElement.SelectNodes("//c:tab", nsmgr);
                                        for (int i = 0; i < tabXmlNodeList.Count; i++)
                                        {
                                            XmlNode impNode = newMenuXmlDocument.ImportNode(tabXmlNodeList[i], true);
                                            tabs.AppendChild(impNode);
                                        }
                                        break;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                if (ex is ReflectionTypeLoadException)
                                {
                                    ReflectionTypeLoadException reflectionTypeLoadException = ex as ReflectionTypeLoadException;
                                    foreach (Exception exc in reflectionTypeLoadException.LoaderExceptions)
                                    {
                                        Logger.LogAppInfo(string.Format("InitMenuError:{0}", exc.Message));
                                    }
                                }
                                Logger.LogException(ex);
                            }
                        }
                    }
                }

                // This edits the document in place, so its returned reference is not used.
                MergeTabAndGroup(newMenuXmlDocument);
                {
                   // Each sort returns a new document, so only xmlDocByGroup carries both
                   // orderings. StandardizationMenuDocument runs last because it deletes the index
                   // attributes the sorts read.
                   XmlDocument xmlDocByTab= SortXMLDocByTab(newMenuXmlDocument);
                   XmlDocument xmlDocByGroup = SortXMLDocByGroup(xmlDocByTab);
                    StandardizationMenuDocument(xmlDocByGroup);
                    return xmlDocByGroup.InnerXml;
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                return string.Empty;
            }
        }


        /// <summary>
        /// Loads the skeleton ribbon from this assembly's file name plus '.Menu' and FileSuffix.Xml
        /// in the base directory. For example, BrabeDex.Plugin.Core.dll gives
        /// BrabeDex.Plugin.Core.Menu followed by the suffix.
        /// </summary>
        private XmlDocument CreatBaseMenu()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().Location) + ".Menu" + FileSuffix.Xml);
            XDocument xdoc = XDocument.Parse(FrameWork.Common.XmlOpration.FindContent(path));
            XmlDocument xmldoc = new XmlDocument();
            // The Head and Tail text values are joined into one markup string. Together they must
            // form well-formed XML that contains the c:tabs element InitMenuProcess appends into.
            xmldoc.InnerXml = xdoc.Element("Menu").Element("Head").Value + xdoc.Element("Menu").Element("Tail").Value;
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmldoc.NameTable);
            nsmgr.AddNamespace("c", "http://schemas.microsoft.com/office/2006/01/customui");
            return xmldoc;

        }
        /// <summary>
        /// Folds duplicate tabs, then duplicate groups, into their first occurrence and edits
        /// xmldoc in place. On any exception it logs and returns null, leaving the document partly
        /// edited.
        /// </summary>
        private XmlDocument MergeTabAndGroup(XmlDocument xmldoc)
        {
            try
            {
                XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmldoc.NameTable);
                nsmgr.AddNamespace("c", "http://schemas.microsoft.com/office/2006/01/customui");
                // The first pass turns each tab's id into idQ with an 'x:' prefix, so tab
                // id='Review' becomes idQ='x:Review'. After this pass, every tab that had an id is
                // keyed by idQ.
                XmlNodeList tabNodes = xmldoc.DocumentElement.SelectNodes("//c:tab[@id]", nsmgr);
                Hashtable h = new Hashtable();
                foreach (XmlNode node in tabNodes)
                {
                    if (node.Attributes["id"] != null)
                    {
                        XmlAttribute att = xmldoc.CreateAttribute("idQ");
                        att.Value = "x:" + node.Attributes["id"].Value;
                        node.Attributes.Append(att);
                        node.Attributes.Remove(node.Attributes["id"]);
                    }
                    else
                    {
                        if (!h.Contains(node.Attributes["id"].Value))
                        {
                            h.Add(node.Attributes["id"].Value, node);
                        }
                        else
                        {
                            XmlNode exisitNode = h[node.Attributes["id"].Value] as XmlNode;
                            exisitNode.InnerXml += node.InnerXml;
                            node.ParentNode.RemoveChild(node);
                        }
                    }

                }

                // Tabs that share an idQ merge into the first in document order: the later tab's
                // inner XML is appended to the first and the later tab is removed. Two plugins
                // that each supply x:Review end up as one tab holding both sets of groups.
                tabNodes = xmldoc.DocumentElement.SelectNodes("//c:tab[@idQ]", nsmgr);
                foreach (XmlNode node in tabNodes)
                {
                    if (!h.Contains(node.Attributes["idQ"].Value))
                    {
                        h.Add(node.Attributes["idQ"].Value, node);
                    }
                    else
                    {
                        XmlNode exisitNode = h[node.Attributes["idQ"].Value] as XmlNode;
                        exisitNode.InnerXml += node.InnerXml;
                        node.ParentNode.RemoveChild(node);
                    }
                }

                //处理tab下的group
                tabNodes = xmldoc.DocumentElement.SelectNodes("//c:tab[@id]", nsmgr);
                foreach (XmlNode tabNode in tabNodes)
                {
                    XmlNodeList groupNodes = tabNode.SelectNodes("./c:group[@id]", nsmgr);
                    Hashtable groupHashTable = new Hashtable();
                    foreach (XmlNode node in groupNodes)
                    {
                        if (!groupHashTable.Contains(node.Attributes["id"].Value))
                        {
                            groupHashTable.Add(node.Attributes["id"].Value, node);
                        }
                        else
                        {
                            XmlNode exisitNode = groupHashTable[node.Attributes["id"].Value] as XmlNode;
                            exisitNode.InnerXml += node.InnerXml;
                            node.ParentNode.RemoveChild(node);
                        }
                    }

                }
                // Within each tab, groups that share an id merge the same way, and the first
                // occurrence keeps its attributes and position. Because this runs after the tab
                // merge, groups brought together from different plugins are combined.
                tabNodes = xmldoc.DocumentElement.SelectNodes("//c:tab[@idQ]", nsmgr);
                foreach (XmlNode tabNode in tabNodes)
                {
                    XmlNodeList groupNodes = tabNode.SelectNodes("./c:group[@id]", nsmgr);
                    Hashtable groupHashTable = new Hashtable();
                    foreach (XmlNode node in groupNodes)
                    {
                        if (!groupHashTable.Contains(node.Attributes["id"].Value))
                        {
                            groupHashTable.Add(node.Attributes["id"].Value, node);
                        }
                        else
                        {
                            XmlNode exisitNode = groupHashTable[node.Attributes["id"].Value] as XmlNode;
                            exisitNode.InnerXml += node.InnerXml;
                            node.ParentNode.RemoveChild(node);
                        }
                    }

                }

                return xmldoc;
            }
            catch (Exception ex )
            {
                Logger.LogException(ex);
                return null;
            }
           
         }
        /// <summary>
        /// 按照tabs的Index进行排序
        /// </summary>
        /// <param name="xmlDocument"></param>
        private XmlDocument SortXMLDocByTab(XmlDocument xmlDocument)
        {
            // Works on a copy whose tabs element is emptied and then refilled with the source tabs
            // in sorted order, so the input document is left unchanged.
            XmlDocument returnDoc = new XmlDocument();
            returnDoc.LoadXml(xmlDocument.OuterXml);
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(returnDoc.NameTable);
            nsmgr.AddNamespace("c", "http://schemas.microsoft.com/office/2006/01/customui");
            XmlNode xmlTabs = returnDoc.SelectSingleNode(".//c:tabs", nsmgr);
            // RemoveAll also drops the tabs element's own attributes, not only its children.
            xmlTabs.RemoveAll();
            XPathNavigator xpathNavigator = xmlDocument.CreateNavigator();
            XmlNamespaceManager mgr = new XmlNamespaceManager(xmlDocument.NameTable);
            mgr.AddNamespace("cs", "http://schemas.microsoft.com/office/2006/01/customui");
            XPathExpression xpathExpression = xpathNavigator.Compile(".//cs:tabs/cs:tab");
            XPathExpression expSortKey = xpathNavigator.Compile(@"./@cs:index");
            xpathExpression.SetContext(mgr);
            expSortKey.SetContext(mgr);
            // The sort key is compared as text, so values order lexically: '10' comes before '2',
            // and '2' before '3'.
            xpathExpression.AddSort("@cs:index", XmlSortOrder.Ascending, XmlCaseOrder.None, "", XmlDataType.Text);
            xpathExpression.SetContext(mgr);
            XPathNodeIterator NodeIter = xpathNavigator.Select(xpathExpression);
            string strXmlResult = string.Empty;
            while (NodeIter.MoveNext())
            {
                // The concatenated OuterXml strings are parsed again when assigned as InnerXml of
                // the copy's tabs element.
                strXmlResult += NodeIter.Current.OuterXml;
            }
            returnDoc.SelectSingleNode("//c:tabs", nsmgr).InnerXml = strXmlResult;
            return returnDoc;
        }

        /// <summary>
        /// 按照Group的Index进行排序
        /// </summary>
        /// <param name="xmlDocSource"></param>
        private XmlDocument SortXMLDocByGroup(XmlDocument xmlDocSource)
        {
            // Pairs each source tab with the copy's tab at the same position; both lists come from
            // the same markup, so positions line up. Each copied tab is emptied and refilled with
            // only the source tab's groups in sorted order, so non-group children of a tab are not
            // carried over.
            XmlDocument xmlDocResult = new XmlDocument();
            xmlDocResult.LoadXml(xmlDocSource.OuterXml);
            XmlNamespaceManager resultNsmgr = new XmlNamespaceManager(xmlDocResult.NameTable);
            resultNsmgr.AddNamespace("cd", "http://schemas.microsoft.com/office/2006/01/customui");
            XmlNamespaceManager sourceNsmgr = new XmlNamespaceManager(xmlDocSource.NameTable);
            sourceNsmgr.AddNamespace("cs", "http://schemas.microsoft.com/office/2006/01/customui");
            XmlNodeList resultTabs = xmlDocResult.SelectNodes(".//cd:tab", resultNsmgr);
            XmlNodeList sourceTabs = xmlDocSource.SelectNodes(".//cs:tab", sourceNsmgr);
            for (int i = 0; i < sourceTabs.Count;  i++)
            {
                resultTabs[i].InnerXml = "";
                XPathNavigator xpathNavigator = sourceTabs[i].CreateNavigator();
                XPathExpression xpathExpression = xpathNavigator.Compile("./cs:group");
                xpathExpression.SetContext(sourceNsmgr);
                // Unlike the tab sort, groups compare numerically, so index 2 comes before 10.
                xpathExpression.AddSort("@cs:index", XmlSortOrder.Ascending, XmlCaseOrder.None, "", XmlDataType.Number);
                xpathExpression.SetContext(sourceNsmgr);
                XPathNodeIterator NodeIter = xpathNavigator.Select(xpathExpression);
                string strXmlResult = string.Empty;
                while (NodeIter.MoveNext())
                {
                    strXmlResult += NodeIter.Current.OuterXml;
                }
                resultTabs[i].InnerXml = strXmlResult;
            }

            return xmlDocResult;
        }
        /// <summary>
        /// Seeds the two web-search entries in system settings. Entry 1 is reset when its name is
        /// empty or its suffix lacks 'search', and entry 2 only when its name is empty. The names
        /// later become the labels of WebSearch1 and WebSearch2.
        /// </summary>
        private void SetWebCheckParameters()
        {
            string webNameOne = FileSetting.GetSystemSetting("CheckWebName1");
            string suffixOne = FileSetting.GetSystemSetting("CheckWebSuffix1");
            if ((string.IsNullOrEmpty(webNameOne)) || suffixOne.IndexOf("search") < 0 )
            {
                webNameOne = "术语在线";
                FileSetting.SetSystemSetting("CheckWebName1",webNameOne);
                FileSetting.SetSystemSetting("CheckWebUrl1", "http://www.termonline.cn");
                FileSetting.SetSystemSetting("CheckWebSuffix1", "/search?k=");
            }
            string webNameTwo = FileSetting.GetSystemSetting("CheckWebName2");
            if (string.IsNullOrEmpty(webNameTwo))
            {
                webNameTwo = "百度百科";
                FileSetting.SetSystemSetting("CheckWebName2", webNameTwo);
                FileSetting.SetSystemSetting("CheckWebUrl2", "https://baike.baidu.com");
                FileSetting.SetSystemSetting("CheckWebSuffix2", "/item/");
            }

        }
        /// <summary>
        /// Prepares the final markup after sorting: it drops index attributes and moves visible and
        /// enabled values into PluginRibbon's tables, putting callbacks in their place. It then
        /// applies module, login and user-type visibility, wires click callbacks and adjusts
        /// labels.
        /// </summary>
        private void StandardizationMenuDocument(XmlDocument xmlDocument)
        {
            SetWebCheckParameters();
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDocument.NameTable);
            nsmgr.AddNamespace("c", "http://schemas.microsoft.com/office/2006/01/customui");

            // index serves only as a sort key, so it is removed now that ordering is done.
            XmlNodeList innodes = xmlDocument.SelectNodes(".//*[@index]", nsmgr);
            foreach (XmlNode innde in innodes)
            {
                innde.Attributes.Remove(innde.Attributes["index"]);
            }
            innodes = xmlDocument.SelectNodes(".//*[@visible or @ enabled]  ", nsmgr);

            foreach (XmlNode node in innodes)
            {
                if (node.Attributes["id"] == null)
                {
                    if (node.Attributes["visible"] != null)
                    {
                        
                        // Built-in controls carry idMso rather than id, so they are keyed by
                        // idMso. A repeated key takes the last value in document order.
                        PluginRibbon.VisibleState[node.Attributes["idMso"].Value] = node.Attributes["visible"].Value;
                    }
                    if (node.Attributes["enabled"] != null)
                    {
                        PluginRibbon.EnableState[node.Attributes["idMso"].Value] = node.Attributes["enabled"].Value;
                    }
                }
                else
                {
                    // Remove followed by Add overwrites the entry, so for a repeated id the last
                    // element in document order wins.
                    if (node.Attributes["visible"] != null)
                    {
                        if (!PluginRibbon.VisibleState.Contains(node.Attributes["id"].Value))
                        {
                            PluginRibbon.VisibleState.Add(node.Attributes["id"].Value, node.Attributes["visible"].Value);
                        }
                        else
                        {
                            PluginRibbon.VisibleState.Remove(node.Attributes["id"].Value);
                            PluginRibbon.VisibleState.Add(node.Attributes["id"].Value, node.Attributes["visible"].Value);
                        }
                    }
                    if (node.Attributes["enabled"] != null)
                    {
                        if (!PluginRibbon.EnableState.Contains(node.Attributes["id"].Value))
                        {
                            PluginRibbon.EnableState.Add(node.Attributes["id"].Value, node.Attributes["enabled"].Value);
                        }
                        else
                        {
                            PluginRibbon.EnableState.Remove(node.Attributes["id"].Value);
                            PluginRibbon.EnableState.Add(node.Attributes["id"].Value, node.Attributes["enabled"].Value);
                        }
                    }
                }

                // The static attributes are replaced by getVisible and getEnabled callback names,
                // so the ribbon asks GetVisible and GetEnabled at run time, and those can read the
                // values stored above.
                if (node.Attributes["visible"] != null)
                {
                    node.Attributes.Remove(node.Attributes["visible"]);
                    XmlElement e = node as XmlElement;
                    e.SetAttribute("getVisible", "GetVisible");
                }

                if (node.Attributes["enabled"] != null)
                {
                    node.Attributes.Remove(node.Attributes["enabled"]);
                    XmlElement e = node as XmlElement;
                    e.SetAttribute("getEnabled", "GetEnabled");
                }

            }

            // ModuleName is split on '|' only when SysetmModuleVisible equals 'false' (case
            // ignored). Each listed id that already has a visibility entry is then set to 'false':
            // 'A|B' hides A and B, and ids without an entry are skipped.
            string moduleVisible = FileSetting.GetSystemSetting("SysetmModuleVisible");

            string[] moduleVisibleList = null;
            if (moduleVisible.Equals("false", StringComparison.OrdinalIgnoreCase))
            {

                string moduleName = FileSetting.GetSystemSetting("ModuleName");
                moduleVisibleList = GetModuleName(moduleName);
            }
            if (moduleVisibleList != null && moduleVisibleList.Length > 0)
            {
                foreach (string st in moduleVisibleList)
                {
                    if (PluginRibbon.VisibleState.ContainsKey(st))
                    {
                        PluginRibbon.VisibleState[st] = "false";
                    }
                }
            }
            // A non-empty AuthToken switches the login controls to their logged-in state. Because
            // this runs after the table fill, it overrides what the markup set.
            string sessionId = FileSetting.GetSetting("UserLogin", "AuthToken");
            RenderMenu(sessionId);
            // User type 'journal', compared in lower case, shows the journal variants and hides
            // OnlineReview, and any other value does the reverse. These assignments come after the
            // module hiding, so they override it for these ids.
            string moduleControl = FileSetting.GetSetting("UserLogin", StringDefinition.UserType);
            if (moduleControl.ToLower().Equals("journal"))
            {
                PluginRibbon.VisibleState["ManuscriptStyle"] = false;
                PluginRibbon.VisibleState["JourManuscriptStyle"] = true;
                PluginRibbon.VisibleState["SerialCheck"] = false;
                PluginRibbon.VisibleState["JourSerialCheck"] = true;
                PluginRibbon.VisibleState["OnlineReview"] = false;
            }
            else
            {
                PluginRibbon.VisibleState["ManuscriptStyle"] = true;
                PluginRibbon.VisibleState["JourManuscriptStyle"] = false;
                PluginRibbon.VisibleState["SerialCheck"] = true;
                PluginRibbon.VisibleState["JourSerialCheck"] = false;
                PluginRibbon.VisibleState["OnlineReview"] = true;
            }
            // Every button and toggleButton gets the shared click callback, and toggle buttons
            // also get getPressed for their state.
            innodes = xmlDocument.SelectNodes(".//*[name() ='button' or name() ='toggleButton']", nsmgr);
            foreach (XmlNode node in innodes)
            {
                XmlElement element = node as XmlElement;
                if (element.Name == "button")
                {
                    element.SetAttribute("onAction", "OnClickButton");
                }
                else if (element.Name == "toggleButton")
                {
                    element.SetAttribute("onAction", "OnClickToggleBotton");
                    element.SetAttribute("getPressed", "GetPressed");
                }

            }

            // WebSearch1 and WebSearch2 take their labels from the settings seeded by
            // SetWebCheckParameters.
            innodes = xmlDocument.SelectNodes(".//*[@label]", nsmgr);
            foreach (XmlNode node in innodes)
            {
                if (node.Attributes["id"] != null && node.Attributes["id"].Value.Equals("WebSearch1"))
                {
                    var webNameOne = FileSetting.GetSystemSetting("CheckWebName1");
                    node.Attributes["label"].Value = webNameOne;
                }
                if (node.Attributes["id"] != null && node.Attributes["id"].Value.Equals("WebSearch2"))
                {
                    var webNameTwo = FileSetting.GetSystemSetting("CheckWebName2");
                    node.Attributes["label"].Value = webNameTwo;
                }
                // A '*' marks a line break in a label: '设置*' becomes '设置' followed by a newline.
                if (node.Attributes["label"].Value.Contains("*"))
                {
                    node.Attributes["label"].Value = node.Attributes["label"].Value.Replace("*", "\n");
                }
                // Each id's label is recorded once with newlines removed, so an id already present
                // keeps its first label.
                if (node.Attributes["id"] != null && !StringDefinition.IdLables.ContainsKey(node.Attributes["id"].Value)) {
                    StringDefinition.IdLables.Add(node.Attributes["id"].Value, node.Attributes["label"].Value.Replace("\n",""));
                }
    
            }
        }
        /// <summary>
        /// Any non-empty permission value shows Logout and Logout_J and hides Login and Login_J. An
        /// empty or null value leaves the current entries untouched.
        /// </summary>
        private void RenderMenu(string permission)
        {
            if (string.IsNullOrEmpty(permission))
            {
                return;
            }
            PluginRibbon.VisibleState["Logout"] = true;
            PluginRibbon.VisibleState["Login"] = false;
            PluginRibbon.VisibleState["Logout_J"] = true;
            PluginRibbon.VisibleState["Login_J"] = false;
        }

        /// <summary>
        /// Splits on '|' with StringSplitOptions.None, so empty parts are kept: 'A||B' gives three
        /// elements, and an empty string gives one empty element.
        /// </summary>
        private string[] GetModuleName(string str)
        {
            string[] stringSeparators = new string[] { "|" };
            string[] result;
            result = str.Split(stringSeparators, StringSplitOptions.None);
            return result;
        }
    }
}
