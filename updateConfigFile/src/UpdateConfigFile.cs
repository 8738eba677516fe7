/*
 * Merges a newly shipped settings XML into the copy already installed one folder up, then grants
 * local users read and write on both files. Install finds the new file beside the assembly and the
 * installed one in its parent folder. loadProperties copies the new file over when the installed
 * one is missing or unparsable. Otherwise initProcessXml merges only when the new root version is
 * higher: processXml copies marked values from installed elements into the new document, which
 * then replaces the installed file.
 */
using System;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.Xml;
using System.IO;
using storageUtils;

namespace updateConfigFile {
	[RunInstaller(true)]
	public partial class UpdateConfigFile : Installer {
		private const string TEMP_FOLDER = "temp";
		private const string ROOT_ELM = "appConfig";
		private const string ROOT_ATTR = "version";
		private const string PRES_VAL_ATTR = "pv";
		private const string PRESERVE_VAL = "1";
		// The program, run by any local user, reads and writes its settings; no more is granted.
		private static readonly SecurityIdentifier USERS = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
		private int root_depth;

		public UpdateConfigFile() {
			InitializeComponent();
		}

		public override void Install(IDictionary stateSaver) {
			base.Install(stateSaver);
			char fs = Path.DirectorySeparatorChar;
			// Mono's installutil hands in no Context: the assembly's own place is used then.
			String assemblyPath = Context == null ? GetType().Assembly.Location : Context.Parameters["assemblyPath"];
			// With the assembly in X/new, the new file is X/new/measureAppCfg.xml and the
			// installed one is X/measureAppCfg.xml.
			String installedDir = new FileInfo(assemblyPath).Directory.Parent.FullName;
			String newDir = new FileInfo(assemblyPath).Directory.FullName;
			FileInfo installedFI = new FileInfo(installedDir + fs + "measureAppCfg.xml");
			FileInfo newFI = new FileInfo(newDir + fs + "measureAppCfg.xml");
			// The result is ignored, so permissions are still granted after a failed merge.
			loadProperties(installedFI, newFI);
			// Each grant has its own try, so a failure on one file does not stop the grant on the
			// other.
			try {
				FileSecurity fileSecurity = File.GetAccessControl(newFI.FullName);
				fileSecurity.AddAccessRule(new FileSystemAccessRule(USERS, FileSystemRights.Read | FileSystemRights.Write, AccessControlType.Allow));
				File.SetAccessControl(newFI.FullName, fileSecurity);
			} catch (Exception ex) {}
			try {
				FileSecurity fileSecurity = File.GetAccessControl(installedFI.FullName);
				fileSecurity.AddAccessRule(new FileSystemAccessRule(USERS, FileSystemRights.Read | FileSystemRights.Write, AccessControlType.Allow));
				File.SetAccessControl(installedFI.FullName, fileSecurity);
			} catch (Exception ex) {}
		}

		/// <summary>
		/// Returns false when there is no new file or a load fails. It returns true otherwise, even
		/// when nothing was written because the version was not newer.
		/// </summary>
		private bool loadProperties(FileInfo installedFI, FileInfo newFI) {
			if (!newFI.Exists) { return false; }
			if (!installedFI.Exists) {
				newFI.CopyTo(installedFI.FullName, true);
				return true;
			}
			XmlDocument xmlDocSrc = new XmlDocument();
			XmlDocument xmlDocDest = new XmlDocument();
			try {
				xmlDocSrc.LoadXml(FileUtilsLib.loadString(newFI));
				try {
					xmlDocDest.LoadXml(FileUtilsLib.loadString(installedFI));
				} catch (Exception ex) {							
					// An installed file that does not parse is replaced whole, and none of its
					// values are kept.
					newFI.CopyTo(installedFI.FullName, true);
					return true;
				}
				if (xmlDocSrc.HasChildNodes) {
					if (xmlDocDest.HasChildNodes) {
						// On true, xmlDocSrc already holds the carried-over values and is written
						// over the installed file; on false, the installed file is left as is.
						if (initProcessXml(xmlDocSrc, xmlDocDest)) {
							StringWriter writer = new StringWriter();
							XmlTextWriter xwriter = new XmlTextWriter(writer);
							xmlDocSrc.Save(xwriter);
							FileUtilsLib.storeStringNewFile(installedFI, writer.ToString());
						}
					} else {
						newFI.CopyTo(installedFI.FullName, true);
					}
				}
			} catch (Exception ex) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// A new file without a version never merges, while an installed file without one always
		/// does. For new "1.2" and installed "1.10", Version compares 2 &lt; 10, so nothing
		/// changes. If either root is missing, true is returned unmerged and the caller writes the
		/// new document unchanged.
		/// </summary>
		private bool initProcessXml(XmlDocument xmlDocSrc, XmlDocument xmlDocDest) {
			try {
				XmlElement srcRoot = (XmlElement)xmlDocSrc.GetElementsByTagName(ROOT_ELM)[0];
				XmlElement destRoot = (XmlElement)xmlDocDest.GetElementsByTagName(ROOT_ELM)[0];
				if (srcRoot != null && destRoot != null) {
					String sourceVersion = srcRoot.GetAttribute(ROOT_ATTR);
					String destVersion = destRoot.GetAttribute(ROOT_ATTR);
					if (!String.IsNullOrEmpty(sourceVersion)) {
						if (!String.IsNullOrEmpty(destVersion)) {
							Version sourceVer = new Version(sourceVersion);
							Version destVer = new Version(destVersion);
							if (sourceVer <= destVer) {
								return false;
							}
						}
					} else {
						return false;
					}
					processXml(srcRoot, destRoot);
				}
			} catch (Exception ex) {
				// An unreadable version keeps the installed settings as they are.
				return false;
			}
			return true;
		}

		/// <summary>
		/// Only direct element children of the installed root are checked. A value is kept when the
		/// installed element's marker equals PRESERVE_VAL, or when it has no marker and the
		/// same-named new element has one. An installed marker with any other value is never kept.
		/// </summary>
		private void processXml(XmlElement rootElmNew, XmlElement rootElmInst) {
			XmlNodeList ins_xnl = rootElmInst.ChildNodes;
			String pv;
            foreach (XmlNode xnItem in ins_xnl)
            {
                if (xnItem.NodeType == XmlNodeType.Element) {
					XmlElement ele = (XmlElement)xnItem;
					if (!String.IsNullOrEmpty(pv = ele.GetAttribute(PRES_VAL_ATTR))) {
						if (pv.Equals(PRESERVE_VAL)) {
							copyValFromInstalled(ele, rootElmNew);
						}
					} else if (checkNewForOverwrite(ele.Name, rootElmNew)) {
						copyValFromInstalled(ele, rootElmNew);
					}
                }
			}
		}

		/// <summary>
		/// A missing new element makes GetAttribute throw on null, which is caught and gives false.
		/// </summary>
		private bool checkNewForOverwrite(String elmName, XmlElement xmlElm) {
			try {
				xmlElm = gatherElm(elmName, xmlElm);
				String pv = xmlElm.GetAttribute(PRES_VAL_ATTR);
				switch (pv) {
					case PRESERVE_VAL:
						return true;
				}
			} catch (Exception ex) { }
			return false;
		}

		private void copyValFromInstalled(XmlElement elmInst, XmlElement rootElmTarget) {
			XmlElement ele_target;
			if ((ele_target = gatherElm(elmInst.Name, rootElmTarget)) != null) {
				String value_temp;
				// Only a text last child gives a value; an element child has a null Value and is
				// skipped. Setting InnerText replaces all children of the target.
				if (elmInst.LastChild != null && (value_temp = elmInst.LastChild.Value) != null) {
					ele_target.InnerText = value_temp;
				}
			}
		}

		/// <summary>
		/// Searches descendants at any depth and returns the first match in document order, or
		/// null.
		/// </summary>
		private XmlElement gatherElm(String elmName, XmlElement xmlElm) {
			try {
				XmlNodeList xnl = xmlElm.GetElementsByTagName(elmName);
				for (int i = 0; i < xnl.Count; i++) {
					if (xnl[i].NodeType == XmlNodeType.Element) {
						return (XmlElement)xnl[i];
					}
				}
			} catch (Exception ex) { }
			return null;
		}

		private void cleanup(FileInfo newFI) {
			try {
				foreach (FileInfo fi in newFI.Directory.GetFiles()) {
					fi.Delete();
				}
				newFI.Directory.Delete(true);
			} catch (Exception ex) { }
		}

		private XmlTextReader getXmlTextReader(FileInfo fi) {
			StreamReader sr = null;
			try {
				sr = fi.OpenText();
				return new XmlTextReader(sr);
			} catch (Exception ex) {
				return null;
			}
		}
	}
}
