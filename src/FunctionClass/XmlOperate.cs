/*
 * Builds, reads and edits the XML program tree: an xmml root holding window elements, which hold
 * matter elements, which hold source, effect, format and property children. The low-level helpers
 * find direct children by element name or by a name attribute, read or set their text, and create
 * or import nodes into a caller's document. The higher-level builders call those helpers to
 * assemble larger pieces. CreateMatterByFile uses AppendEffect, SetMatterFormat and
 * AppendSourceFile; other builders add frame, clone, music and clock windows, and CheckXmlMatter
 * repairs paths before a matter is used. AddMatter starts ThreadWithParametes on a worker thread
 * and blocks on a modal waiting form; the two share the static ihand, which AddMatter sets before
 * the thread starts and the worker clears when it ends. Many methods act only when bmode is 0 and
 * return null or do nothing for any other value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Globalization;

namespace elvelia.FunctionClass
{
    /// <summary>
    /// Every member is static and works on XmlElement or XmlDocument objects that the caller passes
    /// in, so each change lands directly in the caller's tree. The only state kept here is ihand;
    /// nothing has to be initialised before the helpers are called.
    /// </summary>
    class XmlOperate
    {
        /// <summary>
        /// Window handle that ThreadWithParametes posts its progress and status messages to.
        /// AddMatter sets it from the waiting form's Handle before it starts the worker thread, and
        /// the worker sets it back to IntPtr.Zero after its final post. Because the field is shared
        /// by every call, two AddMatter runs must not overlap.
        /// </summary>
        static IntPtr ihand = IntPtr.Zero;
        /// <summary>
        /// Returns the InnerText of the first direct child whose Name equals sname. It returns null
        /// when xe is null, when no child matches, or when bmode is anything but 0. A matching
        /// child with no content returns an empty string, not null, so callers can tell a missing
        /// child from an empty one.
        /// </summary>
        public static string GetValueByName(System.Xml.XmlElement xe, string sname, byte bmode)
        {
            if (xe == null)
                return null;

            switch (bmode)
            {
                case 0:
                    // The scan covers only direct children, in document order, and the first match
                    // wins even when later siblings share the name. The comparison is ordinal and
                    // case-sensitive and includes any prefix, so "p:x" does not match "x". For
                    // <a><b>x</b><b>y</b></a> with sname "b", the result is "x".
                    foreach (System.Xml.XmlNode xn in xe.ChildNodes)
                    {
                        if (xn.Name == sname)
                            return xn.InnerText;
                    }
                    break;
                default:
                    break;
            }
            return null;
        }
        /// <summary>
        /// Two-level lookup. It finds a direct child named shead and then reads that child's own
        /// child sname through GetValueByName, passing the same bmode down. It returns null for a
        /// null xe, for a bmode other than 0, or when no shead with children exists.
        /// </summary>
        public static string GetSonValueByName(System.Xml.XmlElement xe, string shead, string sname, byte bmode)
        {
            if (xe == null)
                return null;

            switch (bmode)
            {
                case 0:
                    foreach (System.Xml.XmlNode xn in xe.ChildNodes)
                    {
                        if (xn.Name==shead)
                        {
                            // The method returns on the first shead that has child nodes, whether
                            // or not sname is found inside it. A later shead sibling that holds
                            // sname is therefore never reached. An shead with no children at all
                            // is passed over, and the search continues.
                            if(xn.HasChildNodes)
                                return GetValueByName((System.Xml.XmlElement)xn, sname, bmode);
                        }
                    }
                    break;
                default:
                    break;
            }
            return null;
        }
        /// <summary>
        /// Reads one child's text through GetValueByName and splits it into parts. Semicolons take
        /// priority over commas, and a value that contains neither separator yields null instead of
        /// a one-element array.
        /// </summary>
        public static string[] GetValuesByName(System.Xml.XmlElement xe, string sname, byte bmode)
        {
            string sresult = GetValueByName(xe, sname, bmode);
            if (sresult == null)
                return null;
            string[] sarr = null;
            // Example: "a;b,c" gives ["a","b,c"], because the presence of a semicolon stops any
            // comma split. "a,b" gives ["a","b"]. "a;" gives ["a",""], because String.Split keeps
            // empty trailing parts. "5" falls through both tests and leaves sarr null.
            if (sresult.Contains(";"))
                sarr = sresult.Split(';');
            else if (sresult.Contains(","))
                sarr = sresult.Split(',');
            if (sarr == null)
                return null;

            return sarr;
        }
        /// <summary>
        /// The same two-level walk as GetSonValueByName, but it ends in GetValuesByName, so the
        /// result is the split list. The rule also carries over: the first shead with children
        /// decides the result, even if the null comes from that shead having no sname child.
        /// </summary>
        public static string[] GetSonValuesByName(System.Xml.XmlElement xe, string shead, string sname, byte bmode)
        {
            if (xe == null)
                return null;

            switch (bmode)
            {
                case 0:
                    foreach (System.Xml.XmlNode xn in xe.ChildNodes)
                    {
                        if (xn.Name == shead)
                        {
                            if (xn.HasChildNodes)
                                return GetValuesByName((System.Xml.XmlElement)xn, sname, bmode);
                        }
                    }
                    break;
                default:
                    break;
            }
            return null;
        }
        /// <summary>
        /// Returns the first direct child element whose name matches, or null. Most builders below
        /// call it to find an existing child before they create one, which keeps an element unique
        /// when a builder is called again. Any bmode other than 0, including the default
        /// parameter's alternative values, returns null without searching.
        /// </summary>
        public static System.Xml.XmlElement GetXmlByName(System.Xml.XmlElement xe, string sname, byte bmode = 0)
        {
            if (xe == null)
                return null;
            switch (bmode)
            {
                case 0:
                    foreach (System.Xml.XmlNode xn in xe.ChildNodes)
                    {
                        if (xn.Name == sname)
                            return (System.Xml.XmlElement)xn;
                    }
                    break;
                default:
                    break;
            }
            return null;
        }
        /// <summary>
        /// Finds a direct child that has element name sname and whose "name" attribute equals satt,
        /// such as &lt;property name="url1"&gt;. A missing attribute reads as an empty string
        /// through GetAttribute, so satt "" would match an unnamed element. Null arguments return
        /// null.
        /// </summary>
        public static System.Xml.XmlElement GetXmlByName(System.Xml.XmlElement xe, string sname, string satt)
        {
            if (xe == null || sname == null || satt == null)
                return null;
            // The foreach casts every child to XmlElement, so xe must contain only element
            // children. A text or comment child makes the cast throw InvalidCastException before
            // any later element is examined.
            foreach (System.Xml.XmlElement xsub in xe.ChildNodes)
            {
                if (xsub.Name == sname)
                {
                    if (xsub.GetAttribute("name") == satt)
                        return xsub;
                }
            }

            return null;
        }
        /// <summary>
        /// Same first-match rule as GetXmlByName, but it accepts any XmlNode, such as an
        /// XmlDocument, and returns the match without a cast. A non-element node with that name is
        /// therefore returned as it is. xmlParent must not be null, because the loop dereferences
        /// it directly.
        /// </summary>
        public static System.Xml.XmlNode FindFirstChild(System.Xml.XmlNode xmlParent, string strName)
        {
            foreach (System.Xml.XmlNode xn in xmlParent.ChildNodes)
            {
                if (xn.Name == strName)
                    return xn;
            }
            return null;
        }
        /// <summary>
        /// Searches downward for a node named sname, but the search is narrow. At each level it
        /// returns a direct match if it sees one first. Otherwise it descends into the first
        /// non-matching child that has children and returns whatever that branch yields, even null,
        /// so later siblings are never visited.
        /// </summary>
        public static System.Xml.XmlNode GetFirstComXmmlByName(System.Xml.XmlNode xn, string sname, byte bmode)
        {
            if (xn == null)
                return null;

            switch (bmode)
            {
                case 0:
                    foreach (System.Xml.XmlNode xsub in xn.ChildNodes)
                    {
                        if (xsub.Name == sname)
                        {
                            return xsub;
                        }
                        else if (xsub.Name != sname && xsub.HasChildNodes)
                        {
                            return GetFirstComXmmlByName((System.Xml.XmlElement)xsub, sname, bmode);
                        }
                    }
                    break;
                default:
                    break;
            }
            return null;
        }
        /// <summary>
        /// Collects every direct child named sname, in document order. A null xe gives null. Any
        /// other input gives a list, which is empty when nothing matches or when bmode is not 0, so
        /// callers can iterate the result without a null check.
        /// </summary>
        public static List<System.Xml.XmlElement> GetXmlsByName(System.Xml.XmlElement xe, string sname, byte bmode)
        {
            if (xe == null)
                return null;

            List<System.Xml.XmlElement> xels = new List<System.Xml.XmlElement>();
            switch (bmode)
            {
                case 0:
                    // As in the attribute overload, the foreach casts each child to XmlElement, so
                    // xe must not contain text or comment children.
                    foreach (System.Xml.XmlElement xs in xe.ChildNodes)
                    {
                        if (xs.Name == sname)
                            xels.Add(xs);
                    }
                    break;
                default:
                    break;
            }
            return xels;
        }
        /// <summary>
        /// Sets the text of the first direct child named sname and returns that child. When no
        /// child matches it returns null and creates nothing; use AppendXmlByName first if the
        /// child may be missing. xe must be non-null.
        /// </summary>
        public static System.Xml.XmlElement SetValueByName(System.Xml.XmlElement xe, string sname, string sval, byte bmode)
        {
            switch (bmode)
            {
                case 0:
                    foreach (System.Xml.XmlNode xs in xe.ChildNodes)
                    {
                        if (xs.Name == sname)
                        {
                            // Assigning InnerText replaces all of the child's content, including
                            // any nested elements, with a single text node.
                            xs.InnerText = sval;
                            return (System.Xml.XmlElement)xs;
                        }
                    }                    
                    break;
                default:
                    break;
            }
            return null;
        }
        /// <summary>
        /// Looks up an attribute by name and returns its text. Unlike XmlElement.GetAttribute,
        /// which returns an empty string for a missing attribute, this returns null, so a missing
        /// attribute and an empty one can be told apart. Any bmode other than 0 also returns null.
        /// </summary>
        public static string GetValueByAttributeName(System.Xml.XmlElement xe, string sname, byte bmode)
        {
            switch (bmode)
            {
                case 0:
                    foreach (System.Xml.XmlAttribute xa in xe.Attributes)
                    {
                        if (xa.Name == sname)
                            return xa.InnerText;
                    }
                    break;
                default:
                    break;
            }
            return null;
        }
        /// <summary>
        /// Ensures xe has a direct child named sname, appending an empty element when none exists.
        /// The result is true for every non-null xe, even when bmode is not 0 and nothing was
        /// checked, so true does not confirm that the child exists.
        /// </summary>
        public static bool AppendXmlByName(System.Xml.XmlElement xe, string sname, byte bmode)
        {
            if (xe == null)
                return false;
            System.Xml.XmlElement xechild = null;
            switch (bmode)
            {
                case 0:
                    xechild = GetXmlByName(xe, sname, bmode);
                    if (xechild == null)
                    {
                        // The new element is created through xe.OwnerDocument, so it belongs to
                        // the same document and can be appended without an import.
                        xechild = xe.OwnerDocument.CreateElement(sname);
                        xe.AppendChild(xechild);
                    }
                    break;
                default:
                    break;
            }
            return true;
        }
        /// <summary>
        /// Find-or-create for a &lt;property name="..."&gt; child. An existing property is returned
        /// unchanged, keeping its type and text. A new one carries only the name attribute, so
        /// callers set type and InnerText themselves. Repeated calls with the same name return the
        /// same element.
        /// </summary>
        public static System.Xml.XmlElement SetProperty(System.Xml.XmlElement xe, string sname)
        {
            if (xe == null)
                return null;

            foreach (System.Xml.XmlElement xeson in xe.ChildNodes)
            {
                // The foreach casts each child to XmlElement, so xe must hold only element
                // children.
                if (xeson.Name == "property" && xeson.GetAttribute("name") == sname)
                {
                    return xeson;
                }
            }

            System.Xml.XmlElement xeprop = xe.OwnerDocument.CreateElement("property");
            xeprop.SetAttribute("name",sname);
            xe.AppendChild(xeprop);
            return xeprop;
        }
        /// <summary>
        /// Removes the first property child whose name attribute equals sname. Any later duplicates
        /// stay in place. xe must be non-null.
        /// </summary>
        public static void RemoveProperty(System.Xml.XmlElement xe, string sname)
        {
            foreach (System.Xml.XmlElement xeson in xe.ChildNodes)
            {
                if (xeson.Name == "property" && xeson.GetAttribute("name") == sname)
                {
                    xe.RemoveChild(xeson);
                    // Returning immediately after RemoveChild also stops the foreach from
                    // advancing over a child collection that has just changed.
                    return;
                }
            }
        }
        /// <summary>
        /// Detaches the first direct child named sname, if there is one.
        /// </summary>
        public static bool RemoveXmlByName(System.Xml.XmlElement xe, string sname, byte bmode)
        {
            if (xe == null)
                return false;
            System.Xml.XmlElement xerml = null;
            switch (bmode)
            {
                case 0:
                    xerml = GetXmlByName(xe, sname, bmode);                    
                    if (xerml != null)
                    {
                        // RemoveAll strips the child's attributes and descendants before it is
                        // detached. Any other code still holding a reference to that element sees
                        // it emptied, not just orphaned.
                        xerml.RemoveAll();
                        xe.RemoveChild(xerml);
                        xerml = null;
                    }
                    break;
                default:
                    break;
            }
            return false;
        }
        /// <summary>
        /// Swaps a named child of xe for a copy of xenew. Mode 0 replaces only when a child named
        /// sname already exists. Mode 1 imports the copy first, appends it when the lookup finds
        /// nothing, and otherwise swaps it in. The method returns true whenever both elements are
        /// non-null.
        /// </summary>
        public static bool ReplaceXmlByName(System.Xml.XmlElement xe, string sname, System.Xml.XmlElement xenew, byte bmode)
        {
            if (xe == null || xenew == null)
                return false;
            System.Xml.XmlElement xerml = null;
            // Cloning first leaves xenew itself untouched. The later import works from this copy,
            // so xenew may belong to a different document and remains usable by the caller.
            System.Xml.XmlNode xmln=xenew.Clone();
            switch (bmode)
            {
                case 0:
                    xerml = GetXmlByName(xe, sname, bmode);
                    if (xerml != null)
                    {
                        xerml.RemoveAll();
                        // ImportNode with deep=true copies the clone and all its descendants into
                        // xe's document. ReplaceChild needs that, because it rejects a node owned
                        // by another document.
                        xe.ReplaceChild(xe.OwnerDocument.ImportNode(xmln, true), xerml);
                    }
                    break;
                case 1:
                    xerml = GetXmlByName(xe, sname, bmode);
                    xmln = xe.OwnerDocument.ImportNode(xmln, true);
                    if (xerml == null)
                    {
                        xe.AppendChild(xmln);
                    }
                    else
                    {
                        xerml.RemoveAll();
                        xe.ReplaceChild(xmln, xerml);
                    }
                    break;
                default:
                    break;
            }
            return true;
        }
        /// <summary>
        /// Creates a new document through CreateXmml and appends one container under the xmml root:
        /// xmedia for mode 0 or any unknown mode, xplay for mode 1, or xsync for mode 2. The
        /// container is returned through xepare so the caller can fill it, and the document is the
        /// return value.
        /// </summary>
        public static System.Xml.XmlDocument CreateMediaOrPlay(out System.Xml.XmlElement xepare,byte bmode = 0)
        {
            System.Xml.XmlElement xewindow = null;
            // Despite its local name, xewindow receives the xmml root element from CreateXmml. The
            // container is appended directly under that root.
            System.Xml.XmlDocument xmldoc = CreateXmml(out xewindow,0);
            switch(bmode)
            {
                case 0:
                    xepare = xmldoc.CreateElement("xmedia");
                    break;
                case 1:
                    xepare = xmldoc.CreateElement("xplay");
                    break;
                case 2:
                    xepare = xmldoc.CreateElement("xsync");
                    // Guid.ToString("N") gives 32 hexadecimal digits without hyphens, so each
                    // xsync element gets a fresh id.
                    xepare.SetAttribute("id", System.Guid.NewGuid().ToString("N"));
                    break;
                default:
                    xepare = xmldoc.CreateElement("xmedia");
                    break;
            }
            xewindow.AppendChild(xepare);
            return xmldoc;
        }
        /// <summary>
        /// Creates a new document with an XML declaration (version 1.0, UTF-8, standalone yes) and
        /// an xmml root carrying publish="1.0". The root is also returned through xexmml. bmode is
        /// not read.
        /// </summary>
        public static System.Xml.XmlDocument CreateXmml(out System.Xml.XmlElement xexmml,byte bmode)
        {
            xexmml = null;
            System.Xml.XmlDocument xd = new System.Xml.XmlDocument();
            // The declaration has to be appended before the root. XmlDocument requires a
            // declaration to be the first node and throws if one is added after an element.
            xd.AppendChild(xd.CreateXmlDeclaration("1.0", "UTF-8", "yes"));
            xexmml = xd.CreateElement("xmml");
            xexmml.SetAttribute("publish", "1.0");
            xd.AppendChild(xexmml);
            return xd;
        }
        /// <summary>
        /// Creates an element named snodeName inside a new, separate document but does not append
        /// it there. Its OwnerDocument is that new document, so adding it to another tree needs
        /// ImportNode, which AddSonXml does.
        /// </summary>
        public static System.Xml.XmlElement CreateXmml(string snodeName)
        {
            System.Xml.XmlElement xeelement = null;

            System.Xml.XmlDocument xd = new System.Xml.XmlDocument();
            xd.AppendChild(xd.CreateXmlDeclaration("1.0", "UTF-8", "yes"));
            xeelement = xd.CreateElement(snodeName);

            return xeelement;
        }
        /// <summary>
        /// The CreateXmlByName overloads create an element in xd and return it unattached; the
        /// caller must append it. They return null for a null xd or for a bmode other than 0.
        /// </summary>
        public static System.Xml.XmlElement CreateXmlByName(System.Xml.XmlDocument xd, string sname, byte bmode)
        {
            if (xd == null)
                return null;

            System.Xml.XmlElement xe = null;
            switch (bmode)
            {
                case 0:
                    xe = xd.CreateElement(sname);                    
                    break;
                default:
                    break;
            }
            return xe;
        }
        public static System.Xml.XmlElement CreateXmlByName(System.Xml.XmlDocument xd, string sname,string sval, byte bmode)
        {
            if (xd == null)
                return null;

            System.Xml.XmlElement xe = null;
            switch (bmode)
            {
                case 0:
                    xe = xd.CreateElement(sname);
                    // A null sval leaves the element empty instead of writing an empty text node.
                    if (sval != null)
                        xe.InnerText =sval;
                    break;
                default:
                    break;
            }
            return xe;
        }
        public static System.Xml.XmlElement CreateXmlByName(System.Xml.XmlDocument xd, string sname, bool bval, byte bmode)
        {
            if (xd == null)
                return null;

            System.Xml.XmlElement xe = null;
            switch (bmode)
            {
                case 0:
                    xe = xd.CreateElement(sname);
                    // Booleans are stored as "1" or "0", the same convention the flag attributes
                    // read elsewhere in this file use, for example music="1".
                    xe.InnerText = bval ? "1" : "0";
                    break;
                default:
                    break;
            }
            return xe;
        }
        public static System.Xml.XmlElement CreateXmlByName(System.Xml.XmlDocument xd, string sname, int ival, byte bmode)
        {
            if (xd == null)
                return null;

            System.Xml.XmlElement xe = null;
            switch (bmode)
            {
                case 0:
                    xe = xd.CreateElement(sname);
                    xe.InnerText =ival.ToString();
                    break;
                default:
                    break;
            }
            return xe;
        }
        /// <summary>
        /// Builds a matter element for one file and appends it as the last child of xewindow. It
        /// resolves the designer, player and decoder for the file and records the location. It then
        /// adds an effect for non-web matters and applies designer-specific setup. Finally it
        /// delegates the source child to AppendSourceFile. Returns the new matter, or null for a
        /// null window.
        /// </summary>
        public static System.Xml.XmlElement CreateMatterByFile(System.Xml.XmlElement xewindow, string sfile, bool isWeb)
        {
            if (xewindow == null)
                return null;
            System.Xml.XmlDocument xd = null;
            System.Xml.XmlElement xematter = null;

            // sbackpath keeps the unsplit argument. Tables need it, because their '|'-separated
            // image list must reach AppendSourceFile intact.
            string sbackpath = sfile;

            if (xewindow.OwnerDocument != null)
                xd = xewindow.OwnerDocument;
            else
                xd = new System.Xml.XmlDocument();
            string sdesigner = null;
            string[] stemps;

            string sparpid = null;

            // Example: "t.dtbl|p0.bmp|p1.bmp" gives sfile "t.dtbl" and sparpid "p0.bmp". Only the
            // first two parts are read here; the third survives only in sbackpath.
            if (sfile.Contains("|"))
            {
                stemps = sfile.Split('|');
                sfile = stemps[0].Trim();
                sparpid = stemps[1].Trim();
            }

            string splayer = null;
            string sdecoder = null;
            // DataCenter.FaceParseSource fills the three strings by ref. If any of them is still
            // null afterwards, the file was not classified and the web fallback below may apply.
            DataCenter.FaceParseSource(sfile, ref splayer, ref sdecoder, ref sdesigner);
            if (sdesigner == null || splayer == null || sdecoder == null)
            {
                // The web fallback applies only when classification failed. It fires when isWeb is
                // true, or when the path is not an existing file and the window's _designer is
                // "webs". Otherwise the null values are written as they are, so isWeb has no
                // effect for a file that classified normally.
                if ((!System.IO.File.Exists(sfile) && xewindow.GetAttribute("_designer") == "webs") || isWeb)
                {
                    sdesigner = "web";
                    splayer = "2";
                    sdecoder = "0x00424557";
                }
            }

            xematter = xd.CreateElement("matter");
            // Each matter gets a fresh 32-hex-digit _id from Guid.ToString("N").
            xematter.SetAttribute("_id", System.Guid.NewGuid().ToString("N"));
            xematter.SetAttribute("_designer", sdesigner);
            // Web matters keep their address in _webval; all others keep the local path in
            // _source. CheckXmlMatter later reads _webval back for web playback and _source as the
            // backup path for other designers.
            if (sdesigner == "web")
                xematter.SetAttribute("_webval",sfile);
            else
                xematter.SetAttribute("_source", sfile);

            // Web matters get no effect element. For every other designer, AppendEffect mode 0
            // adds the default timings, which depend on whether _designer is "media".
            if (sdesigner != "web")
                AppendEffect(xematter, 0);

            switch (sdesigner)
            {
                case "text":                    
                    SetMatterFormat(xematter, 0);
                    break;                    
                case "table":
                    // For tables, _img receives the first image path taken from the '|' list, or
                    // null when the argument had no '|'.
                    xematter.SetAttribute("_img", sparpid);
                    break;
                case "msexcel":
                    // Excel matters get a _paging property with type "2" and text "2". SetProperty
                    // reuses the property if it already exists.
                    System.Xml.XmlElement xellepage = SetProperty(xematter,"_paging");
                    xellepage.SetAttribute("type", "2");
                    xellepage.InnerText = "2";
                    break;
                default:
                    break;
            }

            // Tables pass the whole '|' string so AppendSourceFile can spread the image paths over
            // several source elements; every other designer passes only the trimmed file path.
            if (sdesigner == "table")
            {
                AppendSourceFile(xematter, splayer, sdecoder, sbackpath, 1);
            }
            else
            {
                AppendSourceFile(xematter, splayer, sdecoder, sfile, 1);
            }

            // The matter is appended only after AppendSourceFile has run. During that call
            // xematter.ParentNode is still null, so the picture branch there reads no window size
            // and passes 0 for width and height.
            xewindow.AppendChild(xematter);

            return xematter;
        }
        /// <summary>
        /// Adds an effect child with preset timings, but only when none exists. An existing effect
        /// is returned unchanged whatever bmode is passed, so calling this twice never resets the
        /// timings. An unknown bmode creates an empty effect.
        /// </summary>
        public static System.Xml.XmlElement AppendEffect(System.Xml.XmlElement xematter,byte bmode)
        {
            System.Xml.XmlElement xeffect = GetXmlByName(xematter, "effect", 0);
            if (xeffect == null)
            {
                xeffect = xematter.OwnerDocument.CreateElement("effect");
                xematter.AppendChild(xeffect);
                switch (bmode)
                {
                    case 0:
                        {
                            // Mode 0 picks its timings from the matter's _designer. Media matters
                            // get 500 for the enter, leave and delay times. Every other designer
                            // gets 1000 for enter and 3000 for leave and delay. The enter id also
                            // differs between the two.
                            if (xematter.GetAttribute("_designer") == "media")
                            {
                                xeffect.SetAttribute("enterid", "0xFFFFFFFF");
                                xeffect.SetAttribute("entertime", "500");
                                xeffect.SetAttribute("leaveid", "0xFFFFFFFD");
                                xeffect.SetAttribute("leavetime", "500");
                                xeffect.SetAttribute("delaytime", "500");
                                xeffect.SetAttribute("options", "0x00000001");
                            }
                            else
                            {
                                xeffect.SetAttribute("enterid", "0xFFFFFFFE");
                                xeffect.SetAttribute("entertime", "1000");
                                xeffect.SetAttribute("leaveid", "0xFFFFFFFD");
                                xeffect.SetAttribute("leavetime", "3000");
                                xeffect.SetAttribute("delaytime", "3000");
                                xeffect.SetAttribute("options", "0x00000001");
                            }
                        }
                        break;
                    case 1:
                        {
                            // Mode 1 uses 10000 for the enter, leave and delay times.
                            xeffect.SetAttribute("enterid", "0xFFFFFFFF");
                            xeffect.SetAttribute("entertime", "10000");
                            xeffect.SetAttribute("leaveid", "0xFFFFFFFD");
                            xeffect.SetAttribute("leavetime", "10000");
                            xeffect.SetAttribute("delaytime", "10000");
                            xeffect.SetAttribute("options", "0x00000001");
                        }
                        break;
                    case 2:
                        {
                            xeffect.SetAttribute("enterid", "0x00000000");
                            xeffect.SetAttribute("leaveid", "0xFFFFFFFD");
                            xeffect.SetAttribute("delaytime", "0");
                            xeffect.SetAttribute("entertime", "25");
                            xeffect.SetAttribute("leavetime", "25");
                            // Mode 2 builds options from an integer with the "X8" format: 9
                            // becomes "0x00000009". Its delay is 0 and its enter and leave times
                            // are 25.
                            int ioption = 9;
                            xeffect.SetAttribute("options", "0x" + ioption.ToString ("X8"));
                        }
                        break;
                    default:
                        break;
                }
            }
            return xeffect;
        }
        /// <summary>
        /// Creates or updates a matter's source child and writes the decoder or player attribute
        /// and the type attribute. It then fills the source text according to _designer. It can
        /// also create extra source elements for tables and a _quality property for media. It
        /// returns the source element, or null for a null matter.
        /// </summary>
        public static System.Xml.XmlElement AppendSourceFile(System.Xml.XmlElement xematter,string slevel, string scode, string sfile, uint utype)
        {
            if (xematter == null)
                return null;
            string sdesigner = xematter.GetAttribute("_designer");
            System.Xml.XmlElement xesource = GetXmlByName(xematter, "source", 0);
            // The designer-specific block runs when there is no source yet, or for web matters. A
            // non-web matter that already has a source skips straight to the attribute updates, so
            // options, temp copies and properties are set only once.
            if (xesource == null || sdesigner == "web")
            {
                // Inside the block a new source is created only when none exists. A web matter
                // that already has one reuses it.
                if (sdesigner != "web" || xesource==null)
                {
                    xesource = xematter.OwnerDocument.CreateElement("source");
                    xematter.AppendChild(xesource);
                }
                switch (sdesigner)
                {
                    case "text":
                        xesource.SetAttribute("options", "0x00000000");
                        // Text files are passed through StringOperate.GetUtf8File, and the path it
                        // returns replaces sfile for the rest of the method.
                        sfile = StringOperate.GetUtf8File(sfile);
                        break;
                    case "media":
                        {
                            // Each time this branch runs it appends a fresh _quality property
                            // directly, without SetProperty, so nothing checks for an existing
                            // one.
                            xesource.SetAttribute("options", "0x00000010");
                            System.Xml.XmlElement xeseting = xematter.OwnerDocument.CreateElement("property");
                            xeseting.SetAttribute("name", "_quality");
                            xeseting.SetAttribute("type", "2");
                            xematter.AppendChild(xeseting);
                            xeseting.InnerText ="1";
                        }
                        break;
                    case "picture":
                        {
                            xesource.SetAttribute("options", "0x00000000");
                            // The picture is copied into DataCenter.GetRunTemp() under its own
                            // file name. Width and height come from the parent window and stay 0
                            // when the matter has no parent yet.
                            string stargetfile = DataCenter.GetRunTemp() + System.IO.Path.GetFileName(sfile);
                            int iwidth=0,iheight=0;
                            if (xematter.ParentNode != null)
                            {
                                System.Xml.XmlElement xewindow= (System.Xml.XmlElement)xematter.ParentNode;
                                int.TryParse(xewindow.GetAttribute("width"), out iwidth);
                                int.TryParse(xewindow.GetAttribute("height"),out iheight);                                
                            }
                            // CopyImg's out parameter overwrites scode, so for pictures the
                            // decoder or player value written below comes from CopyImg, not from
                            // the caller. It is written even when the copy fails. sfile switches
                            // to the temp copy only on success.
                            if (ImgClass.CopyImg(sfile, ref stargetfile, iwidth, iheight, out scode))
                                sfile = stargetfile;
                        }
                        break;
                    case "table":
                        xesource.SetAttribute("options", "0x00010000");
                        break;
                    case "data":
                        xesource.SetAttribute("options", "0x00000000");
                        break;
                    case "web":
                        xesource.SetAttribute("options", "0x00000001");
                        // Web sources get length "10000". Forcing utype to 0 makes the type
                        // attribute be removed below.
                        xesource.SetAttribute("length", "10000");
                        utype = 0;
                        break;
                    default:
                        break;
                }
            }

            // slevel selects which attribute carries scode. "1" writes decoder, "2" writes player,
            // and any other value also writes player. The other attribute is removed so a matter
            // never keeps both. CreateMatterByFile and ModifySource pass the parsed player string
            // as slevel and the decoder as scode.
            switch (slevel)
            {
                case "1":
                    xematter.SetAttribute("decoder", scode);
                    xematter.RemoveAttribute("player");
                    break;
                case "2":
                    xematter.SetAttribute("player", scode);
                    xematter.RemoveAttribute("decoder");
                    break;
                default:
                    xematter.RemoveAttribute("decoder");
                    xematter.SetAttribute("player", scode);
                    break;
            }
            // The type is written as "0x" plus eight uppercase hex digits, so 1 becomes
            // "0x00000001" and 16 becomes "0x00000010". A type of 0 removes the attribute.
            if (utype > 0)
                xesource.SetAttribute("type", string.Format("0x{0}", utype.ToString("X8")));
            else
                xesource.RemoveAttribute("type");
            switch (sdesigner)
            {
                case "table":
                    // Example: "t.dtbl|p0.bmp|p1.bmp" puts "p0.bmp" into the existing source and
                    // appends one extra source holding "p1.bmp", typed "0x00000001" with options
                    // "0x00010000". A string without '|' leaves the source empty.
                    string[] sfiles = sfile.Split('|');
                    if (sfiles.Length > 1)
                    {
                        // InnerXml parses its value as markup, so each path must be valid XML
                        // content; a '<' or an unescaped '&' would make the assignment throw.
                        xesource.InnerXml = sfiles[1];
                        for (int j = 2; j < sfiles.Length; ++j)
                        {
                            System.Xml.XmlElement xesubsource = xematter.OwnerDocument.CreateElement("source");
                            xesubsource.SetAttribute("type", "0x00000001");
                            xesubsource.SetAttribute("options", "0x00010000");
                            xesubsource.InnerXml = sfiles[j];
                            xematter.AppendChild(xesubsource);
                        }
                    }
                    break;

                case "web":
                    {
                        if (System.IO.File.Exists(sfile) || sfile.Contains("http://") || sfile.Contains("https://"))
                            xesource.InnerText = sfile;
                        else
                            xesource.InnerText="http://" + sfile;
                    }
                    break;
                // Rich text and the three Office designers leave the source text as it was; all
                // other designers store the path.
                case "rtext":
                    break;
                case "msword":
                    break;
                case "msexcel":
                    break;
                case "mspowerpoint":
                    break;
                default:
                    xesource.InnerText = sfile;
                    break;
            }

            return xesource;
        }
        /// <summary>
        /// The CreateAttByName overloads create an attribute in xd and return it unattached. The
        /// caller must add it through an element's Attributes collection. They return null for a
        /// null xd or for a bmode other than 0.
        /// </summary>
        public static System.Xml.XmlAttribute CreateAttByName(System.Xml.XmlDocument xd, string sname, byte bmode)
        {
            if (xd == null)
                return null;

            System.Xml.XmlAttribute xa = null;
            switch (bmode)
            {
                case 0:
                    xa = xd.CreateAttribute(sname);
                    break;
                default:
                    break;
            }
            return xa;
        }
        public static System.Xml.XmlAttribute CreateAttByName(System.Xml.XmlDocument xd, string sname, string sval, byte bmode)
        {
            if (xd == null)
                return null;

            System.Xml.XmlAttribute xa = null;
            switch (bmode)
            {
                case 0:
                    xa = xd.CreateAttribute(sname);
                    if (sval != null)
                        xa.InnerText = sval;
                    break;
                default:
                    break;
            }
            return xa;
        }
        /// <summary>
        /// Adds a hidden 1x1 media window under xe with one matter per background music file. The
        /// flag and file list come from xe's own attributes when bower is true, and from the scene
        /// element from DataCenter.GetXmlScene() otherwise. Returns true on success, and also when
        /// a music child already exists.
        /// </summary>
        public static bool AppendMusic(System.Xml.XmlElement xe, bool bower, byte bmode = 0)
        {
            if (xe == null)
                return false;
            String scover = String.Empty;
            String sfile = String.Empty;
            String[] sfiles = null;
            if (bower)
            {
                scover = xe.GetAttribute("music");
                sfile = xe.GetAttribute("_mFiles");
            }
            else
            {
                scover = DataCenter.GetXmlScene().GetAttribute("music");
                sfile = DataCenter.GetXmlScene().GetAttribute("_mFiles");
            }
            // Music is added only when the music attribute is exactly "1" and _mFiles is
            // non-empty. GetAttribute returns an empty string for a missing attribute, so a
            // missing _mFiles gives length 0 and the method returns false.
            if (scover != "1" || sfile.Length < 1)
                return false;
            sfiles = sfile.Split(';');
            if (sfiles == null || sfiles.Length <= 0)
                return false;
            System.Xml.XmlElement xemusic = null;

            // The existing-content check looks for a direct child named "music", while the
            // elements appended below are named window and matter.
            xemusic = GetXmlByName(xe, "music", bmode);

            if (xemusic != null)
                return true;

            // The window is appended before any file is checked. It sits at 0,0 with width and
            // height 1, and its options and length are fixed.
            System.Xml.XmlElement xewi = xe.OwnerDocument.CreateElement("window");
            xe.AppendChild(xewi);
            xewi.SetAttribute("_designer", "media");
            xewi.SetAttribute("options", "0x48000020");
            xewi.SetAttribute("length", "0");
            xewi.SetAttribute("left", "0");
            xewi.SetAttribute("top", "0");
            xewi.SetAttribute("width", "1");
            xewi.SetAttribute("height", "1");
            foreach (string s in sfiles)
            {
                sfile = s;
                // Each ';' part is resolved against DataCenter.GetAbsDir(). An empty part, such as
                // the one after a trailing ';', resolves to a path that is checked like any other.
                sfile = StringOperate.GetAbsolutePath(sfile, DataCenter.GetAbsDir());

                // A missing file returns false at once. The window and any matters already added
                // for earlier files stay in xe.
                if (!System.IO.File.Exists(sfile))
                    return false;

                // Each matter gets the media designer, a fixed player value, its own effect with
                // 1000 ms timings, and a source with options "0x00000010", type "0x00000001" and
                // the absolute path as text.
                System.Xml.XmlElement xematter = xe.OwnerDocument.CreateElement("matter");
                xewi.AppendChild(xematter);

                xematter.SetAttribute("_designer", "media");
                xematter.SetAttribute("player", "0x00564F4D");
                System.Xml.XmlElement xeffect = xe.OwnerDocument.CreateElement("effect");
                xematter.AppendChild(xeffect);
                xeffect.SetAttribute("enterid", "0xFFFFFFFF");
                xeffect.SetAttribute("entertime", "1000");
                xeffect.SetAttribute("leaveid", "0xFFFFFFFD");
                xeffect.SetAttribute("leavetime", "1000");
                xeffect.SetAttribute("delaytime", "1000");
                System.Xml.XmlElement xesource = xe.OwnerDocument.CreateElement("source");
                xematter.AppendChild(xesource);
                xesource.SetAttribute("options", "0x00000010");
                xesource.SetAttribute("type", "0x00000001");
                xesource.InnerText = sfile;

            }
            return true;
        }
        /// <summary>
        /// Wraps a window in a frame. Mode 0 creates a frame window with the window's original
        /// rectangle and shrinks the window inward by _fwidth on every side. It also resizes the
        /// second hand of any clock matter inside the window and adds a frame matter whose Rim*
        /// properties come from the window's _f attributes or from defaults. Returns the frame
        /// window, or null for a null window or a bmode other than 0.
        /// </summary>
        public static System.Xml.XmlElement AppendFrame(System.Xml.XmlElement xewindow,System.Xml.XmlElement xescene, byte bmode)
        {
            if (xewindow == null)
                return null;
            System.Xml.XmlElement xeframeWindow = null;
            System.Xml.XmlDocument xd = xewindow.OwnerDocument;
            if (xd == null)
                xd = new System.Xml.XmlDocument();

            switch (bmode)
            {
                case 0:                    
                    xeframeWindow = xd.CreateElement("window");
                    xeframeWindow.SetAttribute("length", "1");
                    // The frame window is appended as the last child of the window's parent, or of
                    // xescene when the window has no parent. When xd had to be created, the frame
                    // is built but attached nowhere.
                    if (xewindow.OwnerDocument == xd)
                    {
                        if (xewindow.ParentNode != null)
                            xewindow.ParentNode.AppendChild(xeframeWindow);
                        else
                            xescene.AppendChild(xeframeWindow);
                    }

                    int ileft = 0, itop = 0, iwidth = 0, iheight = 0;
                    int ifwidth = 0;

                    // A missing or non-numeric _fwidth parses as 0, which leaves the inner
                    // window's rectangle unchanged.
                    int.TryParse(xewindow.GetAttribute("_fwidth"), out ifwidth);

                    int.TryParse(xewindow.GetAttribute("left"), out ileft);
                    int.TryParse(xewindow.GetAttribute("top"), out itop);
                    int.TryParse(xewindow.GetAttribute("width"), out iwidth);
                    int.TryParse(xewindow.GetAttribute("height"), out iheight);

                    xeframeWindow.SetAttribute("left", ileft.ToString());
                    xeframeWindow.SetAttribute("top", itop.ToString());
                    xeframeWindow.SetAttribute("width", iwidth.ToString());
                    xeframeWindow.SetAttribute("height", iheight.ToString());
                    xeframeWindow.SetAttribute("options", "0x40000000");
                    xeframeWindow.SetAttribute("layout", "0xFF000000");

                    // Example: left 10, top 20, width 200, height 100 and _fwidth 8 give a frame
                    // window at 10,20,200,100 and an inner window at 18,28,184,84.
                    int iewidth = iwidth - ifwidth * 2;
                    int ieheight = iheight - ifwidth * 2;

                    xewindow.SetAttribute("left", (ileft + ifwidth).ToString());
                    xewindow.SetAttribute("top", (itop + ifwidth).ToString());
                    xewindow.SetAttribute("width", iewidth.ToString());
                    xewindow.SetAttribute("height", ieheight.ToString());

                    // icsize is half the smaller inner side minus 10, and 0 when that is below 1.
                    // With the example above, the smaller side is 84, so icsize is 84 / 2 - 10 =
                    // 32.
                    int icsize = 0;
                    if (iewidth >= ieheight)
                        icsize = ieheight;
                    if (iewidth < ieheight)
                        icsize = iewidth;
                    icsize = icsize / 2 - 10;
                    if (icsize < 1)
                        icsize = 0;
                    // The text of each secondhandshape property in a clock matter becomes icsize
                    // followed by seven zeros, for example "32,0,0,0,0,0,0,0", with type "5". The
                    // casts require the window and those matters to contain only element children.
                    foreach (System.Xml.XmlElement xeson in xewindow.ChildNodes)
                    {
                        if (xeson.GetAttribute("_designer") == "clock")
                        {
                            foreach (System.Xml.XmlElement xes in xeson.ChildNodes)
                            {
                                if (xes.Name == "property" && xes.GetAttribute("name") == "secondhandshape")
                                {
                                    xes.SetAttribute("type", "5");
                                    xes.InnerText = icsize + ",0,0,0,0,0,0,0";
                                }
                            }
                        }
                    }

                    // The frame matter is the frame window's only child.
                    System.Xml.XmlElement xematter = xd.CreateElement("matter");
                    xematter.SetAttribute("_designer", "frame");
                    xematter.SetAttribute("player", "0x4D495200");
                    xeframeWindow.AppendChild(xematter);

                    System.Xml.XmlElement xeprop = xd.CreateElement("property");
                    xeprop.SetAttribute("name", "RimMode");
                    xeprop.SetAttribute("type", "1");
                     // Each Rim* property takes the matching window attribute when present. The
                     // defaults are RimMode "1", RimRate "5", RimClockwise "1", RimFlicker "0",
                     // RimMaterial "101", RimMaterialWidth "1" and RimSpacing "0". RimMarginPels,
                     // RimShape and RimBackColor are always written as "0".
                     if (xewindow.HasAttribute ("_fimgmode"))
                        xeprop.InnerText = xewindow.GetAttribute("_fimgmode");
                    else
                        xeprop.InnerText = "1";                    
                    xematter.AppendChild(xeprop);

                    System.Xml.XmlElement xepropRate = xd.CreateElement("property");
                    xepropRate.SetAttribute("name", "RimRate");
                    xepropRate.SetAttribute("type", "1");
                    if (xewindow.HasAttribute("_fspeed"))
                        xepropRate.InnerText = xewindow.GetAttribute("_fspeed");
                    else
                        xepropRate.InnerText ="5";                    
                    xematter.AppendChild(xepropRate);

                    System.Xml.XmlElement xepropPels = xd.CreateElement("property");
                    xepropPels.SetAttribute("name", "RimMarginPels");
                    xepropPels.SetAttribute("type", "1");
                    xepropPels.InnerText = "0";
                    xematter.AppendChild(xepropPels);

                    System.Xml.XmlElement xepropCkw = xd.CreateElement("property");
                    xepropCkw.SetAttribute("name", "RimClockwise");
                    xepropCkw.SetAttribute("type", "1");
                    if (xewindow.HasAttribute("_fwise"))
                        xepropCkw.InnerText = xewindow.GetAttribute("_fwise");
                    else
                        xepropCkw.InnerText = "1";
                    xematter.AppendChild(xepropCkw);

                    System.Xml.XmlElement xepropShape = xd.CreateElement("property");
                    xepropShape.SetAttribute("name", "RimShape");
                    xepropShape.SetAttribute("type", "1");
                    xepropShape.InnerText = "0";
                    xematter.AppendChild(xepropShape);

                    System.Xml.XmlElement xepropFlws = xd.CreateElement("property");
                    xepropFlws.SetAttribute("name", "RimFlicker");
                    xepropFlws.SetAttribute("type", "1");
                    if (xewindow.HasAttribute("_flash"))
                        xepropFlws.InnerText = xewindow.GetAttribute("_flash");
                    else
                        xepropFlws.InnerText = "0";
                    xematter.AppendChild(xepropFlws);

                    System.Xml.XmlElement xepropNum = xd.CreateElement("property");
                    xepropNum.SetAttribute("name", "RimMaterial");
                    xepropNum.SetAttribute("type", "1");
                    if (xewindow.HasAttribute("_fstyle"))
                        xepropNum.InnerText = xewindow.GetAttribute("_fstyle");
                    else
                        xepropNum.InnerText = "101";
                    xematter.AppendChild(xepropNum);

                    System.Xml.XmlElement xepropBack = xd.CreateElement("property");
                    xepropBack.SetAttribute("name", "RimBackColor");
                    xepropBack.SetAttribute("type", "2");
                    xepropBack.InnerText = "0";
                    xematter.AppendChild(xepropBack);

                    System.Xml.XmlElement xepropBWidth = xd.CreateElement("property");
                    xepropBWidth.SetAttribute("name", "RimMaterialWidth");
                    xepropBWidth.SetAttribute("type", "1");
                    if (xewindow.HasAttribute("_fbwidth"))
                        xepropBWidth.InnerText = xewindow.GetAttribute("_fbwidth");
                    else
                        xepropBWidth.InnerText = "1";
                    xematter.AppendChild(xepropBWidth);

                    System.Xml.XmlElement xepropSpace = xd.CreateElement("property");
                    xepropSpace.SetAttribute("name", "RimSpacing");
                    xepropSpace.SetAttribute("type", "1");
                    if (xewindow.HasAttribute("_fspace"))
                        xepropSpace.InnerText = xewindow.GetAttribute("_fspace");
                    else
                        xepropSpace.InnerText = "0";
                    xematter.AppendChild(xepropSpace);

                    System.Xml.XmlElement xepropFore = null;

                    // Without an explicit _fcolor, the fill colours and repeat count are derived
                    // from _fstyle.
                    if (!xewindow.HasAttribute("_fcolor"))
                    {
                        #region
                        string sbgr = "16711680", s1ygb = "65280", s1lw = "4294967040";
                        string sfillfore = null, sfillback = null, srptimes = null, srpsptimes = null;

                        string sstyle = xewindow.GetAttribute("_fstyle");

                        // The goto chains fold the styles into groups. 301 to 304, 401 to 403 (402
                        // goes to 403, which goes to 401) and 701 to 706 set fill s1ygb, back s1lw
                        // and repeat "3". Style 101, 9999 and any unknown style leave every value
                        // null for the defaults below.
                        switch (sstyle)
                        {
                            case "101":
                                goto case "9999";
                            case "301"://红黄黄2分frame
                                goto case "302";
                            case "302"://红黄彩3分frame
                                goto case "303";
                            case "303":
                                goto case "304";
                            case "304": //红黄绿3分frame
                                sfillfore = s1ygb;
                                sfillback = s1lw;
                                srptimes = "3";
                                srpsptimes = "0";
                                break;
                            case "401"://红黄B4分frame
                                sfillfore = s1ygb;
                                sfillback = s1lw;
                                srptimes = "3";
                                srpsptimes = "0";
                                break;
                            case "402"://红黄C4分frame
                                goto case "403";
                            case "403":
                                goto case "401";
                            case "701"://彩条1
                                goto case "702";
                            case "702"://彩条2
                                goto case "703";
                            case "703"://彩条3
                                goto case "704";
                            case "704"://彩条4
                                goto case "705";
                            case "705"://彩条5 
                                goto case "706";
                            case "706":
                                sfillfore = s1ygb;
                                sfillback = s1lw;
                                srptimes = "3";
                                srpsptimes = "0";
                                break;
                            case "9999":
                                break;
                            default:
                                break;
                        }

                        // The defaults are fill sbgr, back "16777215", repeat "4" and per-repeat
                        // spacing "0". After this point none of the four values is null.
                        if (sfillfore == null)
                            sfillfore = sbgr;
                        if (sfillback == null)
                            sfillback = "16777215";
                        if (srptimes == null)
                            srptimes = "4";
                        if (srpsptimes == null)
                            srpsptimes = "0";

                        xeprop = xd.CreateElement("property");
                        xeprop.SetAttribute("name", "RimColorMode");
                        xeprop.SetAttribute("type", "1");
                        xeprop.InnerText = "1";
                        xematter.AppendChild(xeprop);

                        if (srptimes != null)
                        {
                            System.Xml.XmlElement xeptimes = xd.CreateElement("property");
                            xeptimes.SetAttribute("name", "RimRepeatTimes");
                            xeptimes.SetAttribute("type", "1");
                            xeptimes.InnerText = srptimes;
                            xematter.AppendChild(xeptimes);
                        }
                        if (srpsptimes != null)
                        {
                            System.Xml.XmlElement xesptimes = xd.CreateElement("property");
                            xesptimes.SetAttribute("name", "RimSpacingPerTimes");
                            xesptimes.SetAttribute("type", "1");
                            xesptimes.InnerText = srpsptimes;
                            xematter.AppendChild(xesptimes);
                        }

                        // Three RimFillColor properties are appended, in this order: the fill
                        // colour, the back colour, then s1ygb.
                        if (sfillfore != null)
                        {
                            xepropFore = xd.CreateElement("property");
                            xepropFore.SetAttribute("name", "RimFillColor");
                            xepropFore.SetAttribute("type", "2");
                            xepropFore.InnerText = sfillfore;
                            xematter.AppendChild(xepropFore);
                        }
                        if (sfillback != null)
                        {
                            xepropFore = xd.CreateElement("property");
                            xepropFore.SetAttribute("name", "RimFillColor");
                            xepropFore.SetAttribute("type", "2");
                            xepropFore.InnerText = sfillback;
                            xematter.AppendChild(xepropFore);
                        }
                        if (s1ygb != null)
                        {
                            xepropFore = xd.CreateElement("property");
                            xepropFore.SetAttribute("name", "RimFillColor");
                            xepropFore.SetAttribute("type", "2");
                            xepropFore.InnerText = s1ygb;
                            xematter.AppendChild(xepropFore);
                        }
                        #endregion
                    }
                    else
                    {
                        // With _fcolor present, a single RimFillColor property carries its value.
                        xepropFore = xd.CreateElement("property");
                        xepropFore.SetAttribute("name", "RimFillColor");
                        xepropFore.SetAttribute("type", "2");
                        if (xewindow.HasAttribute("_fcolor"))
                            xepropFore.InnerText = xewindow.GetAttribute("_fcolor");
                        else
                            xepropFore.InnerText = "16711680";
                        xematter.AppendChild(xepropFore);
                    }

                    System.Xml.XmlElement xePath = xd.CreateElement("property");
                    xePath.SetAttribute("name", "RimPicPath");
                    xePath.SetAttribute("type", "5");
                    // A relative _fimg is resolved with StringOperate.GetAbsolutePath. If the
                    // resolved file does not exist, the attribute's original text is stored
                    // instead.
                    if (xewindow.HasAttribute("_fimg"))
                    {

                        string simg = xewindow.GetAttribute("_fimg");
                        if (!System.IO.Path.IsPathRooted(simg))
                            simg = StringOperate.GetAbsolutePath(simg);
                        if (!System.IO.File.Exists(simg))
                        {
                            simg = xewindow.GetAttribute("_fimg");
                        }
                        xePath.InnerText = simg;
                    }
                    else
                    {
                        // Without _fimg, the picture path is images\frame\0.bmp under
                        // DataCenter.sRunDll.
                        xePath.InnerText = DataCenter.sRunDll + "images\\frame\\0.bmp";
                    }
                    xematter.AppendChild(xePath);
                    break;
                default:
                    break;
            }

            return xeframeWindow;
        }
        /// <summary>
        /// Creates one clone window per rectangle listed in the window's _clone attribute and
        /// inserts each one as a sibling directly after the window. Each clone holds a matter with
        /// an empty source. Returns the last clone created, or null when there is nothing to clone
        /// or an entry is malformed.
        /// </summary>
        public static System.Xml.XmlElement AppendCone(System.Xml.XmlElement xewindow, byte bmode)
        {
            if (xewindow == null)
                return null;

            System.Xml.XmlElement xeclone = null;
            System.Xml.XmlNode xn = xewindow.ParentNode;
            System.Xml.XmlDocument xd = xewindow.OwnerDocument;

            if (xd == null)
                xd = new System.Xml.XmlDocument();

            switch (bmode)
            {
                case 0:
                    string[] sclones;
                    // _clone holds ';'-separated rectangles, each written as
                    // "left,top,width,height". An empty attribute returns null before anything is
                    // created.
                    string sclone = xewindow.GetAttribute("_clone");
                    if (sclone == null || sclone.Length < 1)
                        return null;
                    sclones = sclone.Split(';');
                    if (sclones == null || sclones.Length < 1)
                        return null;

                    string slayout = xewindow.GetAttribute("layout");
                    foreach (string s in sclones)
                    {
                        xeclone = xd.CreateElement("window");
                        xeclone.SetAttribute("_designer", "clone");
                        xeclone.SetAttribute("_id", System.Guid.NewGuid().ToString("N"));
                        xeclone.SetAttribute("backcolor", "0xFF000000");
                        xeclone.SetAttribute("options", "0x0C000000");
                        // Every clone copies the window's layout attribute and gets its own
                        // 32-hex-digit _id, with fixed backcolor and options values.
                        xeclone.SetAttribute("layout", slayout);

                        int ileft = 0, itop = 0, iwidth = 0, iheight = 0;
                        System.Xml.XmlElement xematter, xesource;
                        string[] scs = s.Split(',');
                        // An entry with fewer than four comma parts returns null at once, leaving
                        // the clones inserted for earlier entries in the tree. A trailing ';'
                        // produces such an entry, because "".Split(',') yields a single empty
                        // part.
                        if (scs == null || scs.Length < 4)
                            return null;

                        // TryParse writes 0 on failure, so a non-numeric coordinate becomes 0
                        // instead of stopping the loop.
                        int.TryParse(scs[0], out ileft);
                        int.TryParse(scs[1], out itop);
                        int.TryParse(scs[2], out iwidth);
                        int.TryParse(scs[3], out iheight);

                        xeclone.SetAttribute("left", ileft.ToString());
                        xeclone.SetAttribute("top", itop.ToString());
                        xeclone.SetAttribute("width", iwidth.ToString());
                        xeclone.SetAttribute("height", iheight.ToString());
                        xematter = xd.CreateElement("matter");

                        xeclone.AppendChild(xematter);
                        // Each clone is inserted directly after the original window, so later
                        // entries land nearer to it. For "0,0,10,10;20,0,10,10" the sibling order
                        // ends up window, second clone, first clone. A window without a parent
                        // gets clones that are attached nowhere.
                        if (xn != null)
                            xn.InsertAfter(xeclone, xewindow);
                        xematter.SetAttribute("_designer", "clone");
                        xesource = xd.CreateElement("source");
                        xematter.SetAttribute("_id", System.Guid.NewGuid().ToString("N"));
                        xematter.AppendChild(xesource);
                    }
                    break;
                default:
                    break;
            }
            return xeclone;
        }
        /// <summary>
        /// Appends xeson under xeparent. Any exception from the append is swallowed, so true only
        /// means both arguments were non-null, and a bmode other than 0 also returns true without
        /// appending.
        /// </summary>
        public static bool AddSonXml(System.Xml.XmlElement xeparent, System.Xml.XmlElement xeson, byte bmode)
        {
            if (xeparent == null || xeson == null)
                return false;
            switch (bmode)
            {
                case 0:
                    try
                    {
                        // The deep import copies xeson into the parent's document, leaving the
                        // caller's xeson where it was.
                        if (xeparent.OwnerDocument != null)
                            xeparent.AppendChild(xeparent.OwnerDocument.ImportNode(xeson, true));
                        else
                            xeparent.AppendChild(xeson);
                    }
                    catch
                    { }
                    break;
                default:
                    break;
            }
            return true;
        }
        /// <summary>
        /// Returns the time child of a dclock format element, creating it with month, week and noon
        /// children when it is missing. An existing time element is returned unchanged whatever
        /// bmode is given. Called by ClockComb and CheckXmlMatter.
        /// </summary>
        public static System.Xml.XmlElement GetDclockTime(System.Xml.XmlElement xeformat, byte bmode)
        {
            if (xeformat == null)
                return null;

            System.Xml.XmlElement xetime = GetXmlByName(xeformat, "time", 0);
            if (xetime != null)
                return xetime;

            System.Xml.XmlDocument xd = xeformat.OwnerDocument;
            if (xd == null)
                xd = new System.Xml.XmlDocument();

            switch (bmode)
            {
                case 0:
                    {
                        xetime = xd.CreateElement("time");
                        xeformat.AppendChild(xetime);

                        System.Xml.XmlElement xeM = xd.CreateElement("month");
                        xetime.AppendChild(xeM);
                        // The names are read from DataCenter.GetValueByKey with the keys
                        // monthsnames, monthsshort, weeksnames, weeksshort and noonsnames, each
                        // with argument 3.
                        xeM.SetAttribute("fullname", DataCenter.GetValueByKey("monthsnames", 3));
                        xeM.SetAttribute("shortname", DataCenter.GetValueByKey("monthsshort", 3));

                        System.Xml.XmlElement xeWeek = xd.CreateElement("week");
                        xetime.AppendChild(xeWeek);
                        xeWeek.SetAttribute("fullname", DataCenter.GetValueByKey("weeksnames", 3));
                        xeWeek.SetAttribute("shortname", DataCenter.GetValueByKey("weeksshort", 3));

                        System.Xml.XmlElement xeNoon = xd.CreateElement("noon");
                        xeNoon.SetAttribute("name", DataCenter.GetValueByKey("noonsnames", 3));
                        xetime.AppendChild(xeNoon);
                    }
                    break;
                default:
                    break;
            }

            return xetime;
        }
        /// <summary>
        /// Loads an XML file and returns the first element named sname that GetFirstComXmmlByName
        /// finds, with that method's narrow first-branch search. A relative path is resolved
        /// against DataCenter.GetAbsDir(). Returns null for an empty path, a missing file, no match
        /// or any failure.
        /// </summary>
        public static System.Xml.XmlElement GetXmlByPath(string sfi, string sname, byte bmode = 0)
        {
            if (sfi == null || sfi.Length < 1)
                return null;
            sfi = StringOperate.GetAbsolutePath(sfi, DataCenter.GetAbsDir());
            if (!System.IO.File.Exists(sfi))
                return null;
            System.Xml.XmlElement xe = null;
            System.Xml.XmlDocument xd;
            try
            {
                xd = new System.Xml.XmlDocument();
                // The file is opened read-only with FileShare.ReadWrite, so it can be loaded while
                // another writer still holds it open.
                using (FileStream fs = new FileStream(sfi, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    xd.Load(fs);
                }
                switch (bmode)
                {
                    case 0:
                        // The search starts at the document node, so the XML declaration is the
                        // first child it meets and is skipped because it has no children.
                        xe = (System.Xml.XmlElement)GetFirstComXmmlByName(xd, sname, bmode);
                        break;
                    default:
                        break;
                }
            }
            catch
            {
                // Parse errors, I/O errors and a failed cast all land here. xe is still null
                // unless the cast had already succeeded, so the caller sees null.
                return xe;
            }
            return xe;
        }
        /// <summary>
        /// Wraps a deep copy of xe in a new document with a bare xmml root and saves it to sfi.
        /// That root has no XML declaration and no publish attribute, unlike CreateXmml. Exceptions
        /// from Save are not caught. A bmode other than 0 returns true without writing.
        /// </summary>
        public static bool SaveXmmlByPath(System.Xml.XmlElement xe, string sfi, byte bmode)
        {
            if (xe == null)
                return false;
            System.Xml.XmlDocument xd;
            System.Xml.XmlElement xexmml;
            switch (bmode)
            {
                case 0:
                    xd = new System.Xml.XmlDocument();
                    xexmml = xd.CreateElement("xmml");
                    xd.AppendChild(xexmml);
                    System.Xml.XmlNode xn = xd.ImportNode(xe, true);
                    xexmml.AppendChild(xn);
                    xd.Save(sfi);
                    break;
                default:
                    break;
            }
            return true;
        }
        /// <summary>
        /// Ensures matter has a format element with a font child and writes the font fields into
        /// it. matter must be non-null, because its OwnerDocument is used to create missing
        /// children.
        /// </summary>
        public static  System.Xml.XmlElement SetMatterFont(System.Xml.XmlElement matter, string font, string file, int index,int width,int height)
        {
            System.Xml.XmlElement xeformat = GetXmlByName(matter, "format", 0);
            System.Xml.XmlElement xefont;
            if (xeformat == null)
            {
                xeformat = matter.OwnerDocument.CreateElement("format");
                matter.AppendChild(xeformat);
                xefont = null;
            }
            else
                xefont = GetXmlByName(xeformat, "font", 0);

            if (xefont == null)
            {
                xefont = matter.OwnerDocument.CreateElement("font");
                xeformat.AppendChild(xefont);
            }
            // A null font leaves face, file and index untouched and only resizes the font. width
            // and height are always written as plain decimal strings.
            if (font != null)
            {
                xefont.SetAttribute("face", font);
                xefont.SetAttribute("file", file);
                xefont.SetAttribute("index", string.Format("{0}", index));
            }
            xefont.SetAttribute("width", string.Format("{0}", width));
            xefont.SetAttribute("height", string.Format("{0}", height));
            return xefont;
        }
        /// <summary>
        /// Moves xn one place among its siblings: mode 0 moves it before its previous sibling, mode
        /// 1 after its next one. xn must have a parent element.
        /// </summary>
        public static void MoveNodeUpOrDown(System.Xml.XmlElement xn, byte bmode)
        {
            System.Xml.XmlElement xeparent= (System.Xml.XmlElement)xn.ParentNode;
            System.Xml.XmlElement xetrans;
            switch(bmode)
            {
                case 0:
                    xetrans = (System.Xml.XmlElement)xn.PreviousSibling;
                    // At an edge the sibling is null. InsertBefore with a null reference appends
                    // at the end and InsertAfter with a null reference inserts at the start, so
                    // moving the first child up sends it last and moving the last child down sends
                    // it first.
                    xeparent.InsertBefore(xn, xetrans);
                    break;
                case 1:
                    xetrans = (System.Xml.XmlElement)xn.NextSibling;
                    xeparent.InsertAfter(xn, xetrans);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Creates a matter's format element with defaults and returns one part of it: mode 0
        /// returns the format itself, 1 the font, 2 the fill and 3 the text. Defaults are written
        /// only when the format is first created. Any other mode creates an empty format and
        /// returns it.
        /// </summary>
        public static System.Xml.XmlElement SetMatterFormat(System.Xml.XmlElement xematter, byte bmode)
        {
            if (xematter == null)
                return null;
            string sdesigner = xematter.GetAttribute("_designer");
            System.Xml.XmlElement xeformat = null, xefont = null, xefill = null, xetext = null;
            xeformat = GetXmlByName(xematter, "format", 0);
            // When the format is new, only the pieces the mode asks for are created: mode 0
            // creates font, fill and text, and modes 1 to 3 create one each. A format first
            // created by mode 1 therefore has no fill, and a later mode 2 call returns null
            // because the format already exists.
            if (xeformat == null)
            {
                xeformat = xematter.OwnerDocument.CreateElement("format");
                xematter.AppendChild(xeformat);
                switch (bmode)
                {
                    case 0:
                    case 1:
                        {
                            xefont = xematter.OwnerDocument.CreateElement("font");
                            xeformat.AppendChild(xefont);
                            string sf = null;int ii=0;
                            DataCenter.GetFontFile(DataCenter.GetFontName(),out sf,out ii);
                            xefont.SetAttribute("face", DataCenter.GetFontName());
                            xefont.SetAttribute("file", sf);
                            xefont.SetAttribute("index", string.Format("{0}", ii));
                            System.Xml.XmlElement xemater = (System.Xml.XmlElement)xematter.ParentNode;
                            // The font gets gray "255" only when the parent is a window whose
                            // _designer is "complex" and whose layout is "0xFF000000"; any other
                            // parent, or none, gets "0".
                            if (xemater != null&& xemater.GetAttribute("_designer")=="complex" && xemater.GetAttribute("layout")=="0xFF000000")                                
                                xefont.SetAttribute("gray", "255");
                            else
                                xefont.SetAttribute("gray", "0");
                            xefont.SetAttribute("style", "0x00000100");
                            // Width and height both take DataCenter.iFontSize; face and file come
                            // from DataCenter's current font name and font file.
                            xefont.SetAttribute("width", string.Format("{0}", DataCenter.iFontSize));
                            xefont.SetAttribute("height", string.Format("{0}", DataCenter.iFontSize));
                        }
                        break;
                    default:
                        break;
                }
                switch (bmode)
                {
                    case 0:
                    case 2:
                        {
                            xefill = xematter.OwnerDocument.CreateElement("fill");
                            xeformat.AppendChild(xefill);
                            // The new fill starts with fixed forecolor and backcolor values, which
                            // ClockComb overrides for its own matters.
                            xefill.SetAttribute("forecolor", "0xFFFF0000");
                            xefill.SetAttribute("backcolor", "0xFF000000");                            
                        }
                        break;
                    default:
                        break;
                }

                switch (bmode)
                {
                    case 0:
                    case 3:
                        {
                            xetext = xematter.OwnerDocument.CreateElement("text");
                            xeformat.AppendChild(xetext);
                            // Alignment is "0x00000000" for weather, static and subtitle matters
                            // and "0x00000001" for text and every other designer.
                            switch (sdesigner)
                            {
                                case "text":
                                    xetext.SetAttribute("align", "0x00000001");
                                    break;
                                case "weather":
                                case "static":
                                case "subtitle":
                                    xetext.SetAttribute("align", "0x00000000");
                                    break;
                                default:
                                    xetext.SetAttribute("align", "0x00000001");
                                    break;
                            }

                            // Options are "0x00000001" for subtitle, static and unknown designers,
                            // "0x00000002" for text, and "0x00000000" for weather, timer and
                            // dclock.
                            switch (sdesigner)
                            {
                                case "subtitle":
                                case "static":
                                    xetext.SetAttribute("options", "0x00000001");
                                    break;
                                case "text":
                                    xetext.SetAttribute("options", "0x00000002");
                                    break;
                                case "weather":
                                case "timer":
                                    xetext.SetAttribute("options", "0x00000000");
                                    break;
                                case "dclock":
                                    xetext.SetAttribute("options", "0x00000000");
                                    break;
                                default:
                                    xetext.SetAttribute("options", "0x00000001");
                                    break;
                            }

                            switch (sdesigner)
                            {
                                case "dclock":
                                case "sensor":
                                case "timer":
                                    {
                                        int iheight = 0;
                                        if (xematter.ParentNode != null)
                                        {
                                            System.Xml.XmlElement xewindow = (System.Xml.XmlElement)xematter.ParentNode;
                                            if (xewindow != null)
                                            {
                                                int.TryParse(xewindow.GetAttribute("height"), out iheight);
                                            }
                                        }
                                        // For dclock, sensor and timer matters, a parent window
                                        // taller than 24 adds _m "5" and top "15". A height of 32
                                        // adds them; a height of exactly 24, or a missing height
                                        // that parses as 0, does not.
                                        if (iheight > 24)
                                        {
                                            xetext.SetAttribute("_m", "5");
                                            xetext.SetAttribute("top", "15");
                                        }
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // When the format already exists, nothing is created or changed. The requested
                // part is only looked up, so it can be null if that child was never made.
                switch (bmode)
                {
                    case 1:
                        xefont = GetXmlByName(xeformat, "font", 0);
                        break;
                    case 2:
                        xefill = GetXmlByName(xeformat, "fill", 0);
                        break;
                    case 3:
                        xetext = GetXmlByName(xeformat, "text", 0);
                        break;
                    default:
                        break;
                }
            }



            switch (bmode)
            {
                case 0:
                    return xeformat;

                case 1:
                    return xefont;

                case 2:
                    return xefill;

                case 3:
                    return xetext;

                default:
                    break;
            }

            return xeformat;
        }
        /// <summary>
        /// Gives a clock matter its eight default dial and hand properties when it has none. If any
        /// property child already exists, whatever its name, the first one is returned and nothing
        /// is added. The colours are fixed strings.
        /// </summary>
        public static System.Xml.XmlElement SetClockProperty(System.Xml.XmlElement xematter, int iwidth)
        {
            if (xematter == null)
                return null;
            System.Xml.XmlElement xeprop = GetXmlByName(xematter, "property", 0);
            // The check uses GetXmlByName on "property", so a matter with any property at all,
            // even an unrelated one, is treated as already configured.
            if (xeprop == null)
            {
                for (int i = 0; i < 8; ++i)
                {
                    xeprop = xematter.OwnerDocument.CreateElement("property");
                    xematter.AppendChild(xeprop);
                    string sname = string.Empty, styep = string.Empty, sval = string.Empty;
                    switch (i)
                    {
                        case 0:
                            sname = "dialhoursize";
                            styep = "1"; sval = "2";
                            break;
                        case 1:
                            sname = "dialhourcolor";
                            styep = "2"; sval = "4294901760";
                            break;
                        case 2:
                            sname = "dialminutesize";
                            styep = "1"; sval = "1";
                            break;
                        case 3:
                            sname = "dialminutecolor";
                            styep = "2"; sval = "4294967040";
                            break;
                        case 4:
                            sname = "hourhandcolor";
                            styep = "2"; sval = "4294901760";
                            break;
                        case 5:
                            sname = "minutehandcolor";
                            styep = "2"; sval = "4294967040";
                            break;
                        case 6:
                            sname = "secondhandcolor";
                            styep = "2"; sval = "4278190335";
                            break;
                        case 7:
                            {
                                // The second hand size is half of iwidth minus 10, and 10 whenever
                                // that is below 1. A width of 100 gives 40, while 20 or 21 give 0
                                // and then 10. AppendFrame uses 0 as its floor instead.
                                iwidth = iwidth / 2 - 10;
                                if (iwidth < 1)
                                    iwidth = 10;

                            }
                            sname = "secondhandshape";
                            styep = "5"; sval = iwidth + ",0,0,0,0,0,0,0";
                            break;
                        default:
                            break;
                    }

                    xeprop.SetAttribute("name", sname);
                    xeprop.SetAttribute("type", styep);
                    xeprop.InnerText = sval;
                }
            }
            // After creation the loop variable holds the last property made, secondhandshape, so
            // that is the returned element.
            return xeprop;
        }
        /// <summary>
        /// Gives a weather matter its default city attributes and property set when it has no
        /// property children yet; otherwise it returns without changes. The defaults name a fixed
        /// city and point at local pages under DataCenter.GetRunWeb().
        /// </summary>
        public static void SetMatterWeatherProx(System.Xml.XmlElement xematter)
        {
            // Any property child counts, so a partly configured matter is left as it is. The
            // foreach cast requires element-only children.
            foreach (System.Xml.XmlElement xeson in xematter.ChildNodes)
            {
                if (xeson.Name == "property")
                    return;
            }
            System.Xml.XmlElement xeprop;
            // The loop runs from -1 to 9, appending eleven properties in order: url1, url2, info1
            // to info8, then show.
            for (int i = -1; i < 10; ++i)
            {
                xeprop = xematter.OwnerDocument.CreateElement("property");
                switch (i)
                {
                    case -1:
                        // The first pass also writes the matter's _citytxt, _cityindex and
                        // _cityframe attributes. CheckXmlMatter later reads _citytxt to rebuild
                        // the forecast addresses.
                        xematter.SetAttribute("_citytxt", "ABJ/beijing");
                        xematter.SetAttribute("_cityindex", "0");
                        xematter.SetAttribute("_cityframe", "ABJ/beijing_iframe");
                        xeprop.SetAttribute("name", "url1");

                        xeprop.SetAttribute("_province","ABJ");
                       
                        string s1 = (DataCenter.GetRunWeb() + "beijing.html");
                        xeprop.InnerText = "file://" + s1;
                        break;
                    case 0:
                        xeprop.SetAttribute("name", "url2");

                        xeprop.SetAttribute("_city","北 京");
                        
                        string s2 = (DataCenter.GetRunWeb() + "beijing_iframe.html");
                        xeprop.InnerText = "file://" + s2;
                        break;
                    case 1:
                        // Passes 1 to 8 store fixed label texts; their names info1 to info8 are
                        // assigned after the switch.
                        xeprop.InnerText = "北 京   : ";
                        break;
                    case 2:
                        xeprop.InnerText = "气 温   : ";
                        break;
                    case 3:
                        xeprop.InnerText = "空气质量: ";
                        break;
                    case 4:
                        xeprop.InnerText = "风 力   : ";
                        break;
                    case 5:
                        xeprop.InnerText = "紫外线  : ";
                        break;
                    case 6:
                        xeprop.InnerText = "当前温度: ";
                        break;
                    case 7:
                        xeprop.InnerText = "湿 度   : ";
                        break;
                    case 8:
                        xeprop.InnerText = "气 压   : ";
                        break;
                    case 9:
                        xeprop.SetAttribute("name", "show");
                        xeprop.SetAttribute("type", "1");
                        // 0xff.ToString() formats the integer in decimal, so the show property's
                        // text is "255".
                        xeprop.InnerText = 0xff.ToString();
                        break;
                    default:
                        break;
                }
                // Every property except show gets type "5"; show carries type "1".
                if (i > 0 && i < 9)
                    xeprop.SetAttribute("name", "info" + i);
                if (i != 9)
                    xeprop.SetAttribute("type", "5");
                xematter.AppendChild(xeprop);
            }
        }
        /// <summary>
        /// Prepares a capture matter. It ensures a source child with length "0" and sets the
        /// videocap, audiocap and channel properties to type "1" and text "0". Through SetProperty,
        /// repeated calls reuse these properties and reset their values instead of adding
        /// duplicates.
        /// </summary>
        public static void SetMatterAvcap(System.Xml.XmlElement xematter)
        {
            System.Xml.XmlElement xesource = GetXmlByName(xematter, "source", 0);
            if (xesource == null)
            {
                xesource = xematter.OwnerDocument.CreateElement("source");
                xematter.AppendChild(xesource);
            }
            xesource.SetAttribute("length", "0");

            System.Xml.XmlElement xeprop = SetProperty(xematter, "videocap");
            xeprop.SetAttribute("type", "1");
            xeprop.InnerText = string.Format("{0}", 0);
            xeprop = SetProperty(xematter, "audiocap");
            xeprop.SetAttribute("type", "1");
            xeprop.InnerText = string.Format("{0}", 0);
            xeprop = SetProperty(xematter, "channel");
            xeprop.SetAttribute("type", "1");
            xeprop.InnerText = string.Format("{0}", 0);
        }
        /// <summary>
        /// Makes xmlobj a copy of xmlsrc: the attributes always, and the children too when tree is
        /// true.
        /// </summary>
        public static void CopyElement(System.Xml.XmlElement xmlsrc, System.Xml.XmlElement xmlobj, bool tree)
        {
            // The target is emptied first, attributes and children alike, even when xmlsrc is
            // null, so a null source leaves xmlobj blank. The target xmlobj itself must be
            // non-null.
            xmlobj.RemoveAll();
            if (xmlsrc == null)
                return;
            foreach (System.Xml.XmlAttribute att in xmlsrc.Attributes)
            {
                // Attributes are copied by qualified name and value. Existing target attributes
                // were already removed, so no stale ones survive.
                xmlobj.SetAttribute(att.Name, att.Value);
            }
            if (tree)
            {
                // Copying through InnerXml serialises the source children and re-parses them into
                // the target's document, so the target gets independent nodes even across
                // documents.
                xmlobj.InnerXml = xmlsrc.InnerXml;
            }
        }
        /// <summary>
        /// Worker for AddMatter. It creates a matter for each readable, non-empty file in svals
        /// through CreateMatterByFile and wraps each one in a TreeNode returned through lsttn. It
        /// posts progress and status text to ihand as it goes. Files ending in .dtbl are also run
        /// through the table editor to rebuild their sources.
        /// </summary>
        public static void ThreadWithParametes(System.Xml.XmlElement xewindow, out List<System.Windows.Forms.TreeNode> lsttn, params string[] svals)
        {
            // The progress posts use message 1025 with a percentage; the text posts use message
            // 1327 with a pointer to an ANSI copy of the string made by
            // Marshal.StringToHGlobalAnsi.
            SysApi.PostMessage(ihand, 1025, 5, 1000);
            lsttn = new List<System.Windows.Forms.TreeNode>();

            System.Windows.Forms.TreeNode tn = null;
            IntPtr htext = IntPtr.Zero;
            int ik = 1;
            string sfi = null, ssize = null;

            foreach (string s in svals)
            {
                htext = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(s + " ...");
                SysApi.PostMessage(ihand, 1327, 0, htext);

                // The percentage is 90 / svals.Length * ik, computed in integer arithmetic. With 4
                // files it steps 22, 44, 66, 88. With more than 90 files, 90 / n is 0 and every
                // post is 0 until the final 100. It is posted before the file is checked.
                SysApi.PostMessage(ihand, 1025, 90 / svals.Length * ik, 1000);

                sfi = System.IO.Path.GetFileName(s);
                System.IO.FileInfo fi = null;

                // A missing file makes FileInfo.Length throw FileNotFoundException and an empty
                // one has length 0; both are skipped without creating a tree node or advancing ik.
                try
                {
                    fi = new System.IO.FileInfo(s);
                    if (fi.Length<1)
                        continue;
                }
                catch
                {
                    continue;
                }

                
                // More than 1048576 bytes is shown in MB with three decimals, otherwise in KB. For
                // example, 2097152 bytes gives "2.000 MB", and exactly 1048576 bytes gives
                // "1024.000 KB". "f3" uses the current culture's decimal separator.
                if (fi.Length > 1048576)
                    ssize=((float)fi.Length / (float)1048576).ToString("f3") + " MB";
                else
                    ssize = ((float)fi.Length / (float)1024).ToString("f3") + " KB";

                htext = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(sfi + " size:" + ssize);
                SysApi.PostMessage(ihand, 1327, 0, htext);
                tn = new System.Windows.Forms.TreeNode(sfi);

                System.Xml.XmlElement xematter = CreateMatterByFile(xewindow, s, false);
                if (xematter != null)
                {
                    xematter.SetAttribute("_name", sfi);
                    tn.Tag = xematter;
                    lsttn.Add(tn);
                    // ik counts only files that produced a matter, so skipped files do not move
                    // the progress forward.
                    ik++;
                    
                    #region
                    // The extension is the text after the last '.', compared case-sensitively with
                    // "dtbl". A name without a dot gives LastIndexOf -1, so the whole name is
                    // compared.
                    if (sfi.Substring(sfi.LastIndexOf(".") + 1, sfi.Length - sfi.LastIndexOf(".") - 1) == "dtbl")
                    {
                        // The editor is shown and closed straight away, only so that its outputs
                        // can be read: the table file, image file, name, locked row and locked
                        // column. A missing table name becomes the fixed placeholder name.
                        elvelia.SetupForm.TableEdit email = new elvelia.SetupForm.TableEdit(s, null, null, null, null);
                        email.Show();
                        email.Close();
                        xematter.SetAttribute("_source", email.sTableFile);
                        xematter.SetAttribute("_img", email._sImgFile);
                        if (!string.IsNullOrEmpty(email.tableName))
                        {
                            xematter.SetAttribute("_name", email.tableName);
                        }

                        else
                        {
                            xematter.SetAttribute("_name", "无标题");
                        }
                        xematter.SetAttribute("_lockColumn", email.lockColumn + "");
                        xematter.SetAttribute("_lockRow", email.lockRow + "");
                        int m = xematter.ChildNodes.Count;
                        // Walks backwards so removals do not shift the indexes still to visit.
                        for (int i = m - 1; i >= 0; i--)
                        {
                            if (xematter.ChildNodes[i].Name == "source")
                            {
                                xematter.RemoveChild(xematter.ChildNodes[i]);
                            }
                        }
                        // One source is appended per picture the editor reports, named after the
                        // temp directory, the editor's guid, the index k and ".bmp", with the same
                        // type and options AppendSourceFile uses for table images.
                        for (int k = 0; k < email.picCount; k++)
                        {
                            System.Xml.XmlElement xe2 = xematter.OwnerDocument.CreateElement("source");
                            xe2.SetAttribute("type", "0x00000001");
                            xe2.SetAttribute("options", "0x00010000");

                            xe2.InnerXml = DataCenter.GetRunTemp() + email.guid + k + ".bmp";
                            xematter.AppendChild(xe2);
                        }
                        // DataCenter.RefreshXmml() runs after each converted table file, once per
                        // file.
                        DataCenter.RefreshXmml();
                    }
                    #endregion
                }
            }

            // The final post reports 100. Clearing ihand afterwards means no stale handle is left
            // for the next run.
            SysApi.PostMessage(ihand, 1025, 100, 1000);
            ihand = IntPtr.Zero;
        }
        /// <summary>
        /// Adds matters for a set of files to xewindow, running the file work on a worker thread
        /// while a modal waiting form is shown. It returns the tree nodes created, or null when the
        /// arguments are empty or null.
        /// </summary>
        public static List<System.Windows.Forms.TreeNode> AddMatter(System.Xml.XmlElement xewindow, params string[] svals)
        {
            List<System.Windows.Forms.TreeNode> _lstTn = null;

            if (svals == null || svals.Length < 1 || xewindow == null)
                return _lstTn;

            elvelia.PopForm.Waiting fm = new elvelia.PopForm.Waiting(0);
            // ihand must be set before the thread starts, because ThreadWithParametes posts to it
            // on its first line.
            ihand = fm.Handle;
            string s_t = xewindow.GetAttribute("options");
            if (string.IsNullOrEmpty(s_t))
            {
                xewindow.SetAttribute("options", "0x48000020");
            }
            else
            {
                int i_s = 0;
                // The existing options are parsed as hex after dropping the first two characters,
                // and bit 0x40000000 is ORed in. "0x00000020" becomes "0x40000020". A value that
                // fails to parse becomes 0, giving "0x40000000". A missing attribute gets
                // "0x48000020".
                s_t = s_t.Substring(2, s_t.Length - 2);
                int.TryParse(s_t, System.Globalization.NumberStyles.HexNumber, null, out i_s);
                i_s = i_s | 0x40000000;
                xewindow.SetAttribute("options", "0x" + i_s.ToString("X8"));
            }

            // The lambda passes the captured _lstTn as the out argument, so the worker's list is
            // written straight into this method's local variable.
            System.Threading.Thread th = new System.Threading.Thread(()=>
            { 
                ThreadWithParametes(xewindow, out _lstTn, svals);
                return;
            });
            th.Start();
            // ShowDialog blocks the calling thread. _lstTn is returned as it stands once the
            // dialog returns.
            fm.ShowDialog(DataCenter.uiMain);
            return _lstTn;
        }
        /// <summary>
        /// Opens the editor for one kind of matter, builds a matter from the editor's output file
        /// through CreateMatterByFile, and returns it with a TreeNode in tn. It returns null if the
        /// window is null, the editor is cancelled, or creation fails. For an unrecognised type it
        /// also returns null, but tn is then an empty TreeNode, not null.
        /// </summary>
        public static System.Xml.XmlElement NewMatter(System.Xml.XmlElement xewindow, string stag, out System.Windows.Forms.TreeNode tn)
        {
            tn = null;
            if (xewindow == null)
                return null;
            tn = new System.Windows.Forms.TreeNode();
            System.Xml.XmlElement xematter = null;

            string stype = stag;
            string sfi = null;
            // An empty or null stag falls back to the window's own _designer, so the choice
            // follows the window type unless the caller overrides it.
            if (stype == null || stype.Length < 1)
                stype = xewindow.GetAttribute("_designer");
            int iwidth = 0, iheight = 0;

            switch (stype)
            {
                case "rtexts":
                    {
                        System.Drawing.Color color = System.Drawing.Color.Black;
                        int.TryParse(xewindow.GetAttribute("width"), out iwidth);
                        int.TryParse(xewindow.GetAttribute("height"), out iheight);
                        elvelia.SetupForm.RTextEdit setup_rtext = new elvelia.SetupForm.RTextEdit(color, sfi, iwidth, iheight);
                        DialogResult dr = setup_rtext.ShowDialog(DataCenter.uiMain);
                        setup_rtext.Dispose();
                        if (dr != DialogResult.OK)
                            return null;
                        sfi = setup_rtext.sFile;
                        xematter = CreateMatterByFile(xewindow, sfi, false);
                        if (xematter == null)
                            return null;
                        // Color.Black.ToArgb() formatted with "X8" gives "FF000000", with no "0x"
                        // prefix. _prepare is set to "-1".
                        xematter.SetAttribute("backcolor", color.ToArgb().ToString("X8"));
                        xematter.SetAttribute("_prepare", "-1");
                        tn.Text = Path.GetFileName(sfi);
                       
                        xematter.SetAttribute("_name", tn.Text);
                        tn.Tag = xematter;
                        break;
                    }
                case "texts":
                    {
                        int.TryParse(xewindow.GetAttribute("width"), out iwidth);
                        int.TryParse(xewindow.GetAttribute("height"), out iheight);
                        // The editor's font is DataCenter's current font at DataCenter.iFontSize
                        // minus 4.
                        System.Drawing.Font font = new System.Drawing.Font(DataCenter.GetFontName(), DataCenter.iFontSize - 4);
                        elvelia.SetupForm.TextEdit text_edit = new elvelia.SetupForm.TextEdit(null, iwidth, iheight, font);

                        // Both OK and the editor's bModefy flag must be set, so confirming without
                        // a change creates nothing.
                        if (text_edit.ShowDialog(DataCenter.uiMain) != DialogResult.OK || !text_edit.bModefy)
                            return null;
                        sfi = text_edit.sTextFile;
                        xematter = CreateMatterByFile(xewindow, sfi, false);
                        if (xematter == null)
                            return null;
                        tn.Text = Path.GetFileName(sfi);
                        xematter.SetAttribute("_name", tn.Text);
                        tn.Tag = xematter;
                        break;
                    }
                case "tables":
                    {
                        elvelia.SetupForm.TableEdit tableedit = new elvelia.SetupForm.TableEdit(null, null, null, null, null);
                        if (tableedit.ShowDialog(DataCenter.uiMain) != DialogResult.OK)
                            return null;
                        sfi = tableedit.sTableFile;
                        for (int i = 0; i < tableedit.picCount; i++)
                        {
                            // Builds the '|' form that CreateMatterByFile and AppendSourceFile
                            // split up. With picCount 2 the string is the table file, then the
                            // temp image paths for indexes 0 and 1, all joined by '|'.
                            sfi = sfi + "|" + DataCenter.GetRunTemp() + tableedit.guid + i + ".bmp";
                        }

                        xematter = CreateMatterByFile(xewindow, sfi, false);
                        if (xematter == null)
                            return null;

                        // tn and the matter's _name both use the table name, or the fixed
                        // placeholder name when it is empty.
                        if (!string.IsNullOrEmpty(tableedit.tableName))
                        {
                            tn.Text = tableedit.tableName;
                        }

                        else
                        {
                            tn.Text = "无标题";
                        }


                        if (!string.IsNullOrEmpty(tableedit.tableName))
                        {
                            xematter.SetAttribute("_name", tableedit.tableName);
                        }

                        else
                        {
                            xematter.SetAttribute("_name", "无标题");
                        }


                        xematter.SetAttribute("_lockColumn", tableedit.lockColumn + "");
                        xematter.SetAttribute("_lockRow", tableedit.lockRow + "");
                        tn.Tag = xematter;

                        break;
                    }
                case "webs":
                    {
                        elvelia.SetupForm.WebEdit web_edit = new elvelia.SetupForm.WebEdit(null);
                        if (web_edit.ShowDialog(DataCenter.uiMain) != DialogResult.OK)
                            return null;
                        sfi = web_edit.sWebFile;
                        // isWeb true makes CreateMatterByFile use the web defaults whenever it
                        // cannot classify the address.
                        xematter = CreateMatterByFile(xewindow, sfi, true);
                        if (xematter == null)
                            return null;
                        tn.Text = sfi;
                        xematter.SetAttribute("_name", tn.Text);
                        tn.Tag = xematter;
                        break;
                    }
                default:
                    break;
            }

            return xematter;
        }
        /// <summary>
        /// Points an existing matter at a different file. It reclassifies the file, clears the old
        /// location and codec attributes, writes the new ones, and then updates or rebuilds the
        /// source through ModifySource. It returns false for a missing file or a null matter.
        /// </summary>
        public static bool ReplaceMatter(string sfile, System.Xml.XmlElement xematter)
        {
            if (!System.IO.File.Exists(sfile) || xematter == null)
                return false;
            string sdesigner = null;
            string splayer = null;
            string sdecoder = null;
            DataCenter.FaceParseSource(sfile, ref splayer, ref sdecoder, ref sdesigner);
            // If the file cannot be classified, only a matter that is already web keeps going,
            // with the web defaults. Any other matter returns false before it is changed.
            if (sdesigner == null || splayer == null || sdecoder == null)
            {
                if (xematter.GetAttribute("_designer") == "web")
                {
                    sdesigner = "web";
                    splayer = "2";
                    sdecoder = "0x00424557";
                }
                else
                    return false;
            }
            // These attributes are cleared so that no value from the previous file, such as an old
            // temp image or a cached _parpid key, survives the switch.
            xematter.RemoveAttribute("_webval");
            xematter.RemoveAttribute("_source");
            xematter.RemoveAttribute("_parpid");
            xematter.RemoveAttribute("_tortf");
            xematter.RemoveAttribute("_rtfi");
            xematter.RemoveAttribute("decoder");
            xematter.RemoveAttribute("player");            
            xematter.RemoveAttribute("_img");
            xematter.SetAttribute("_designer", sdesigner);
            xematter.SetAttribute("_name", Path.GetFileName(sfile));
            if (sdesigner == "web")
                xematter.SetAttribute("_webval", sfile);
            // _source is written for every designer, including web, where it sits alongside
            // _webval.
            xematter.SetAttribute("_source", sfile);

            // The same selection AppendSourceFile uses: "1" writes decoder, "2" and any other
            // value write player, and the other attribute is removed.
            switch (splayer)
            {
                case "1":
                    xematter.SetAttribute("decoder", sdecoder);
                    xematter.RemoveAttribute("player");
                    break;
                case "2":
                    xematter.SetAttribute("player", sdecoder);
                    xematter.RemoveAttribute("decoder");
                    break;
                default:
                    xematter.RemoveAttribute("decoder");
                    xematter.SetAttribute("player", sdecoder);
                    break;
            }
            return ModifySource(xematter, sfile);
        }
        /// <summary>
        /// Second half of ReplaceMatter. With no source child it rebuilds the matter's pieces much
        /// as CreateMatterByFile does. Otherwise it updates the existing source's text for the new
        /// file according to _designer. It returns false for a missing file or a null matter.
        /// </summary>
        static private bool ModifySource(System.Xml.XmlElement xematter, string sfile)
        {
            System.Xml.XmlElement xesource;
            if (!File.Exists(sfile))
                return false;
            if (xematter == null)
                return false;
            xesource = GetXmlByName(xematter, "source", 0);
            // With no source child, the file is classified again and the location attribute,
            // effect, format or paging property are added before AppendSourceFile creates the
            // source. AppendSourceFile reads _designer from the matter, which ReplaceMatter has
            // already set.
            if (xesource == null)
            {
                string sdesigner = null;
                string splayer = null;
                string sdecoder = null;
                DataCenter.FaceParseSource(sfile, ref splayer, ref sdecoder, ref sdesigner);
                if (sdesigner == null || splayer == null || sdecoder == null)
                {
                    if (!System.IO.File.Exists(sfile))
                    {
                        sdesigner = "web";
                        splayer = "2";
                        sdecoder = "0x00424557";
                    }
                }
                if (sdesigner == "web")
                    xematter.SetAttribute("_webval", sfile);
                else
                    xematter.SetAttribute("_source", sfile);
                if (sdesigner != "web")
                    AppendEffect(xematter, 0);

                switch (sdesigner)
                {

                    case "text":
                        SetMatterFormat(xematter, 0);
                        break;
                    case "msexcel":
                        System.Xml.XmlElement xellepage = SetProperty(xematter, "_paging");
                        xellepage.SetAttribute("type", "2");
                        xellepage.InnerText = "2";
                        break;
                    default:
                        break;
                }
                xesource = AppendSourceFile(xematter, splayer, sdecoder, sfile, 1);
                if (xesource == null)
                    return false;
                return true;
            }
            // With a source present, the current _designer decides how the new path is prepared
            // before it is stored.
            string sdesigner1 = xematter.GetAttribute("_designer");
            switch (sdesigner1)
            {
                case "text":
                    sfile = StringOperate.GetUtf8File(sfile);
                    break;
                case "media":
                    // For media, DataCenter.uiProperty.SetMute(false) runs as part of the update.
                    DataCenter.uiProperty.SetMute(false);
                    break;
                case "picture":
                    {
                        string stargetfile = DataCenter.GetRunTemp() + System.IO.Path.GetFileName(sfile);
                        int iwidth=0, iheight=0;
                        if (xematter.ParentNode != null)
                        {
                            System.Xml.XmlElement xeparent = (System.Xml.XmlElement)xematter.ParentNode;
                            int.TryParse(xeparent.GetAttribute("width"),out iwidth);
                            int.TryParse(xeparent.GetAttribute("height"),out iheight);
                        }
                        string sdecoder;
                        // Pictures are copied into the run temp folder at the parent window's
                        // size. The decoder attribute is written from CopyImg's out value whether
                        // or not the copy succeeded, and the temp path is used only on success.
                        if (ImgClass.CopyImg (sfile, ref stargetfile,iwidth,iheight,out sdecoder))
                            sfile = stargetfile;
                        xematter.SetAttribute("decoder", sdecoder);
                    }
                    break;

                case "web":
                    sfile = "file://" + sfile;
                    break;
                default:
                    break;
            }
            switch (sdesigner1)
            {
                case "rtext":
                    break;
                case "msword":
                    break;
                case "msexcel":
                    break;
                case "mspowerpoint":
                    break;
                case "table":
                    // Table sources are cleared to empty text and the method returns at once; rich
                    // text and the Office designers keep their text.
                    xesource.InnerText = string.Empty;
                    return true;

                default:
                    xesource.InnerText = sfile;
                    break;
            }

            return true;
        }
        /// <summary>
        /// Builds companion windows for a clock matter, appended to the clock window's parent. A
        /// text window is added when _wrdtxt has content. A dclock window showing date and/or
        /// weekday is added when _dt or _week is "1". Nothing is done for a clock inside a
        /// "complex" window or when that window has no parent.
        /// </summary>
        public static void ClockComb(System.Xml.XmlElement xematter)
        {
            if (xematter == null)
                return;
            System.Xml.XmlElement xewindow = (System.Xml.XmlElement)xematter.ParentNode;
            if (xewindow.GetAttribute("_designer") == "complex")
                return;

            if (xewindow == null)
                return;
            System.Xml.XmlNode xn = xewindow.ParentNode;
            if (xn == null)
                return;

            bool bplay = false;
            bool btime = false;

            System.Xml.XmlDocument xd = xematter.OwnerDocument;
            if (xd == null)
                return;
            int ix = 0, iy = 0, iw = 0, ih = 0, iposw = 0;

            int.TryParse(xewindow.GetAttribute("left"), out ix);
            int.TryParse(xewindow.GetAttribute("top"), out iy);
            int.TryParse(xewindow.GetAttribute("width"), out iw);
            int.TryParse(xewindow.GetAttribute("height"), out ih);

            // iposw is half the window's smaller side, divided by 4. For width 200 and height 160
            // that gives 160 / 2 / 4 = 20, so the text window starts 20 below the clock's top and
            // is 160 / 4 = 40 high.
            if (iw >= ih)
                iposw = ih / 2;
            if (iw < ih)
                iposw = iw / 2;

            iposw = iposw / 4;


            System.Xml.XmlElement xematterWord = null, xeWindowWord = null, xeformatWord = null, xesource = null;
            string sword = xematter.GetAttribute("_wrdtxt");
            bool bdt = xematter.GetAttribute("_dt") == "1";
            bool bwk = xematter.GetAttribute("_week") == "1";

            // The text window spans the clock's full width. Its matter uses the single designer
            // with a fixed decoder, gets 10000 ms effect timings, and has a source whose text is
            // _wrdtxt.
            if (sword.Trim().Length > 0 && !bplay)
            {
                xeWindowWord = xd.CreateElement("window");
                xn.AppendChild(xeWindowWord);
                xeWindowWord.SetAttribute("_belongwrd", "clock");
                xeWindowWord.SetAttribute("left", ix.ToString());
                xeWindowWord.SetAttribute("top", (iposw + iy).ToString());
                xeWindowWord.SetAttribute("width", iw.ToString());
                xeWindowWord.SetAttribute("height", (ih / 4).ToString());
                xeWindowWord.SetAttribute("options", "0x00000020");
                xeWindowWord.SetAttribute("layout", "0xFF000000");
                xeWindowWord.SetAttribute("length", "0");


                xematterWord = xd.CreateElement("matter");
                xeWindowWord.AppendChild(xematterWord);
                xematterWord.SetAttribute("_designer", "single");
                xematterWord.SetAttribute("decoder", "0x00545854");
                System.Xml.XmlElement xeef = xd.CreateElement("effect");
                xematterWord.AppendChild(xeef);
                xeef.SetAttribute("enterid", "0xFFFFFFFF");
                xeef.SetAttribute("entertime", "10000");
                xeef.SetAttribute("leaveid", "0xFFFFFFFD");
                xeef.SetAttribute("leavetime", "10000");
                xeef.SetAttribute("delaytime", "10000");
                xeef.SetAttribute("options", "0x00000001");

                // SetMatterFormat mode 0 creates the default font, fill and text on the new
                // matter, and the loop then overrides them from the clock's _wrd attributes.
                xeformatWord = SetMatterFormat(xematterWord, 0);
                if (xeformatWord != null)
                {
                    foreach (System.Xml.XmlElement xes in xeformatWord.ChildNodes)
                    {
                        switch (xes.Name)
                        {
                            case "fill":
                                string scolor = xematter.GetAttribute("_wrdcol");
                                // Inside the switch, continue moves to the next format child. An
                                // empty _wrdcol keeps the default fill, and an empty _wrdsize
                                // keeps the default font size.
                                if (scolor.Length <= 0)
                                    continue;
                                xes.SetAttribute("forecolor", scolor);
                                break;
                            case "font":
                                string sfont = xematter.GetAttribute("_wrdfont");
                                if (sfont.Length > 0)
                                    xes.SetAttribute("file", sfont);

                                // index is always copied from _wrindex, and becomes an empty
                                // string when that attribute is missing.
                                xes.SetAttribute("index", xematter.GetAttribute("_wrindex"));

                                sfont = xematter.GetAttribute("_wrdsize");
                                if (sfont.Length <= 0)
                                    continue;
                                xes.SetAttribute("width", sfont);
                                xes.SetAttribute("height", sfont);
                                break;
                            case "text":
                                xes.SetAttribute("options", "0x00000000");
                                xes.SetAttribute("align", "0x00000001");
                                break;
                            default:
                                break;
                        }
                    }
                }


                xesource = xd.CreateElement("source");
                xematterWord.AppendChild(xesource);
                xesource.SetAttribute("options", "0x00000000");
                xesource.SetAttribute("length", "10000");
                xesource.InnerText = sword;
            }

            if (!btime)
            {
                // The date/weekday window is created when _dt or _week is "1". It spans the
                // clock's width and is half its height.
                if (bdt || bwk)
                {
                    xeWindowWord = xd.CreateElement("window");
                    xn.AppendChild(xeWindowWord);
                    xeWindowWord.SetAttribute("_belongdck", "clock");
                    xeWindowWord.SetAttribute("left", ix.ToString());

                    int idtsize = 0, space = 0;

                    // A missing or zero _dtsize counts as 16 for positioning; a missing _space
                    // counts as 0.
                    int.TryParse(xematter.GetAttribute("_dtsize"), out idtsize);
                    if (idtsize == 0)
                        idtsize = 16;
                    int.TryParse(xematter.GetAttribute("_space"), out space);

                    // For a clock taller than 100, the top is ih * 3 / 4 - size - 10 - space / 2 +
                    // iy: with ih 160, iy 0 and the defaults, that is 120 - 16 - 10 = 94.
                    // Otherwise it is ih / 2 - 10 + iy, so ih 80 at iy 10 gives 40.
                    if (ih > 100)
                        xeWindowWord.SetAttribute("top", (ih * 3 / 4 - idtsize - 10 - space / 2 + iy).ToString());
                    else
                        xeWindowWord.SetAttribute("top", (ih / 2 - 10 + iy).ToString());
                    xeWindowWord.SetAttribute("width", iw.ToString());
                    xeWindowWord.SetAttribute("height", (ih / 2).ToString());
                    xeWindowWord.SetAttribute("options", "0x00000020");
                    xeWindowWord.SetAttribute("layout", "0xFF000000");
                    xeWindowWord.SetAttribute("length", "0");

                    //matter

                    xematterWord = xd.CreateElement("matter");
                    xeWindowWord.AppendChild(xematterWord);
                    xematterWord.SetAttribute("_designer", "dclock");
                    xematterWord.SetAttribute("decoder", "0x00747874");

                    //format
                    xeformatWord = SetMatterFormat(xematterWord, 0);
                    if (xeformatWord != null)
                    {
                        foreach (System.Xml.XmlElement xes in xeformatWord.ChildNodes)
                        {
                            switch (xes.Name)
                            {
                                case "fill":
                                    // An explicit _dtcol becomes the forecolor and continue skips
                                    // the rest; otherwise forecolor is set to "0xFF00FF00".
                                    string scolor = xematter.GetAttribute("_dtcol");
                                    if (scolor.Length > 0)
                                    {
                                        xes.SetAttribute("forecolor", scolor);
                                        continue;
                                    }
                                    xes.SetAttribute("forecolor", "0xFF00FF00");
                                    break;
                                case "font":
                                    string sfont = xematter.GetAttribute("_dtfont");
                                    if (sfont.Length > 0)
                                        xes.SetAttribute("file", sfont);

                                    xes.SetAttribute("index", xematter.GetAttribute("_dtindex"));

                                    sfont = xematter.GetAttribute("_dtsize");
                                    if (sfont.Length <= 0)
                                        continue;
                                    xes.SetAttribute("width", sfont);
                                    xes.SetAttribute("height", sfont);
                                    break;
                                case "text":
                                    xes.SetAttribute("options", "0x00000000");
                                    xes.SetAttribute("align", "0x00000001");
                                    // linespacing copies _space as given, empty if the attribute
                                    // is missing.
                                    xes.SetAttribute("linespacing", xematter.GetAttribute("_space"));
                                    break;
                                default:
                                    break;
                            }
                        }
                        // GetDclockTime adds the month, week and noon name lists under the new
                        // format.
                        GetDclockTime(xeformatWord, 0);

                    }

                    //source
                    xesource = xd.CreateElement("source");
                    xematterWord.AppendChild(xesource);
                    // The source text is a format string assembled from the % placeholders below.
                    xesource.SetAttribute("options", "0x00000010");
                    xesource.SetAttribute("length", "10000");


                    string str1 = null, str2 = null, str3 = null,
                        sdt = string.Empty;
                    if (bdt)
                    {
                        // _mdspace picks the separator between month and day: "0" gives "-", "1"
                        // gives "/", "2" gives a space. "3" or any other value leaves it empty.
                        switch (xematter.GetAttribute("_mdspace"))
                        {
                            case "0":
                                sdt = "-";
                                break;
                            case "1":
                                sdt = "/";
                                break;
                            case "2":
                                sdt = " ";
                                break;
                            case "3":
                                sdt = "";
                                break;
                            default:

                                break;
                        }

                        // _md "0" puts month first and "1" puts day first. Any other value leaves
                        // str1 null, so only the weekday part, if any, is shown.
                        switch (xematter.GetAttribute("_md"))
                        {
                            case "0":
                                {
                                    // With no separator, language 2052 appends DataCenter's
                                    // localised month and day words after the placeholders, while
                                    // other languages use fixed M and D letters. For example, _md
                                    // "0" with _mdspace "1" gives "%MA/%DA" in either case.
                                    if (DataCenter.GetLangID() == 2052)
                                    {
                                        if (sdt.Length == 0)
                                            str1 = "%MA" + DataCenter.GetValueByKey("month", 3) + "%DA" + DataCenter.GetValueByKey("days", 3);
                                        else
                                            str1 = "%MA" + sdt + "%DA";
                                    }
                                    else
                                    {
                                        if (sdt.Length == 0)
                                            str1 = "%MAM %DAD";
                                        else
                                            str1 = "%MA" + sdt + "%DA";
                                    }
                                }
                                break;
                            case "1":
                                {
                                    if (DataCenter.GetLangID() == 2052)
                                    {
                                        if (sdt.Length == 0)
                                            str1 = "%DA" + DataCenter.GetValueByKey("days", 3) + "%MA" + DataCenter.GetValueByKey("month", 3);
                                        else
                                            str1 = "%DA" + sdt + "%MA";
                                    }
                                    else
                                    {
                                        if (sdt.Length == 0)
                                            str1 = "%DAD %MAM";
                                        else
                                            str1 = "%DA" + sdt + "%MA";
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                    }
                    // The weekday placeholder follows the date, separated by "\r\n" only when both
                    // parts are shown.
                    if (bwk)
                        str3 = "%WB";
                    if (bdt)
                        if (bwk)
                            str2 = "\r\n";
                    xesource.InnerText = str1 + str2 + str3;
                }
            }
        }
        /// <summary>
        /// Checks and repairs one matter before it is used. It resolves stored paths to absolute
        /// ones and restores missing temp files from the _source backup. It refreshes weather
        /// pages, dclock names and prepared document output. Matters that cannot be repaired are
        /// added to lstDelete instead of being removed, so the caller can delete them after it
        /// finishes iterating.
        /// </summary>
        public static System.Xml.XmlElement CheckXmlMatter(System.Xml.XmlElement xematter, out List<System.Xml.XmlElement> lstDelete, bool bplay)
        {
            ProgramLog.OutputString("检查节目单,并修改组合");
            lstDelete = new List<System.Xml.XmlElement>();
            if (xematter == null)
                return null;
            string ssource = null;
            string sback = null;
            System.Xml.XmlElement xesource = GetXmlByName(xematter, "source", 0);
            System.Xml.XmlElement xeson = null;
            string sdesigner = xematter.GetAttribute("_designer");
            // A matter without a source is listed for deletion and null is returned, except rich
            // text, which may have none. In every other case the matter itself is returned, even
            // when it has been listed.
            if (xesource == null && sdesigner != "rtext")
            {
                lstDelete.Add(xematter);
                return null;
            }
            if (xesource != null)
                ssource = xesource.InnerText;

            switch (sdesigner)
            {
                case "static":
                case "subtitle":
                    {
                        // An empty resolved path skips the repair, leaving the source text
                        // untouched.
                        ssource = StringOperate.GetRootPath(ssource);
                        if (ssource == null || ssource.Length <= 0)
                            break;
                        // A copy in the run temp folder with the same file name takes priority
                        // over the stored path.
                        string stemp = DataCenter.GetRunTemp() + System.IO.Path.GetFileName(ssource);
                        if (System.IO.File.Exists(stemp))
                            ssource = stemp;
                        else if (!System.IO.File.Exists(ssource))
                        {
                            // When neither file exists, the _source backup is tried. If the backup
                            // is missing, or DataCenter.CopyFile with the two paths fails, the
                            // matter is listed for deletion. The resolved path is written back
                            // either way.
                            sback = StringOperate.GetRootPath(xematter.GetAttribute("_source"));
                            if (!System.IO.File.Exists(sback))
                                lstDelete.Add(xematter);
                            else if (!DataCenter.CopyFile(ssource, sback))
                                lstDelete.Add(xematter);
                        }
                        xesource.InnerText = ssource;
                    }
                    break;
                case "text":
                    // Text follows the same backup rule, but without the temp folder check.
                    ssource = StringOperate.GetRootPath(ssource);
                    if (!System.IO.File.Exists(ssource))
                    {
                        sback = StringOperate.GetRootPath(xematter.GetAttribute("_source"));
                        if (!System.IO.File.Exists(sback))
                            lstDelete.Add(xematter);
                        else if (!DataCenter.CopyFile(ssource, sback))
                            lstDelete.Add(xematter);
                    }
                    xesource.InnerText = ssource;
                    break;
                case "dclock":
                    // Dclock matters only need their time name lists; GetDclockTime adds them when
                    // missing.
                    xeson = GetXmlByName(xematter, "format", 0);
                    if (xeson != null)
                        GetDclockTime(xeson, 0);
                    break;
                case "weather":
                    {
                        // A weather matter without a url1 property is listed for deletion. An
                        // empty url1 value is also listed, but processing continues.
                        xeson = GetXmlByName(xematter, "property", "url1");
                        if (xeson == null)
                        {
                            lstDelete.Add(xematter);
                            break;
                        }
                        sback = xeson.InnerText;
                        if (sback.Contains("file://"))
                            sback = sback.Replace("file://", string.Empty);
                        if (sback.Length < 1)
                            lstDelete.Add(xematter);
                        sback = StringOperate.GetRootPath(sback);
                        if (!System.IO.File.Exists(sback))
                        {
                            string scity = xematter.GetAttribute("_citytxt");
                            if (scity.Length < 1)
                                scity = "ABJ/beijing";
                            // When the local page is missing, the forecast page addresses are
                            // built from _citytxt, or the default city when it is empty. The
                            // GetWeb dialog is then shown modally to fetch them.
                            elvelia.PopForm.GetWeb fweb = new elvelia.PopForm.GetWeb(xematter, new string[] {
                                "http://www.weather.gov.cn/publish/forecast/" + scity + ".html",
                                "http://www.weather.gov.cn/publish/forecast/" + scity + "_iframe.html" });
                            fweb.ShowDialog();
                            fweb.Close();
                        }
                        if (System.IO.File.Exists(sback))
                            xeson.InnerText = "file://" + sback;

                        // url2 is optional: a missing or empty one ends the check without listing
                        // the matter.
                        xeson = GetXmlByName(xematter, "property", "url2");
                        if (xeson == null)
                            break;
                        sback = xeson.InnerText;
                        if (sback.Contains("file://"))
                            sback = sback.Replace("file://", string.Empty);
                        if (sback.Length < 1)
                            break;
                        sback = StringOperate.GetRootPath(sback);
                        if (System.IO.File.Exists(sback))
                            xeson.InnerText = "file://" + sback;
                    }
                    break;
                case "web":
                    // In play mode the source text is replaced by the address kept in _webval.
                    if (bplay)
                        xesource.InnerText = xematter.GetAttribute("_webval");
                    break;
                case "picture":
                    {
                        // When the resolved picture is missing, it is regenerated from _source at
                        // the parent window's size into the resolved path. A failed copy lists the
                        // matter for deletion; a successful one updates the decoder.
                        ssource = StringOperate.GetRootPath(ssource);
                        if (!System.IO.File.Exists(ssource))
                        {
                            sback = StringOperate.GetRootPath(xematter.GetAttribute("_source"));
                            if (!System.IO.File.Exists(sback))
                                lstDelete.Add(xematter);
                            else
                            {
                                int iwidth = 0, iheight = 0;
                                if (xematter.ParentNode != null)
                                {
                                    System.Xml.XmlElement xewindow = (System.Xml.XmlElement)xematter.ParentNode;
                                    int.TryParse(xewindow.GetAttribute("width"), out iwidth);
                                    int.TryParse(xewindow.GetAttribute("height"), out iheight);
                                }
                                string sdecoder;
                                if (!ImgClass.CopyImg(sback, ref ssource, iwidth, iheight, out sdecoder))
                                    lstDelete.Add(xematter);
                                else
                                    xematter.SetAttribute("decoder", sdecoder);
                            }
                        }
                        xesource.InnerText = ssource;
                    }
                    break;
                case "table":
                    // Each non-empty source's InnerXml is resolved through
                    // StringOperate.GetRootPath and assigned back, where it is parsed as markup.
                    for (int i = 0; i < xematter.ChildNodes.Count; i++)
                    {
                        if (xematter.ChildNodes[i].Name == "source" && xematter.ChildNodes[i].InnerXml != "")
                            xematter.ChildNodes[i].InnerXml = StringOperate.GetRootPath(xematter.ChildNodes[i].InnerXml);
                    }
                    break;
                case "media":
                    // A missing media file is replaced by the _source path. If that is missing
                    // too, the matter is listed for deletion and the source text is left
                    // unchanged.
                    ssource = StringOperate.GetRootPath(ssource);
                    if (!System.IO.File.Exists(ssource))
                    {
                        sback = StringOperate.GetRootPath(xematter.GetAttribute("_source"));
                        ssource = sback;
                        if (!System.IO.File.Exists(sback))
                        {
                            lstDelete.Add(xematter);
                            break;
                        }
                    }
                    xesource.InnerText = ssource;
                    break;
                case "rtext":
                case "msword":
                case "msexcel":
                case "mspowerpoint":
                    {
                        // Covers rich text and the Office designers. Every source path is
                        // resolved, and bmissing is set if any of them is missing. Cached output
                        // is regenerated when the file has changed.
                        string sparpid = xematter.GetAttribute("_parpid");
                        string scolorfile = null;
                        bool bmissing = false;
                        int icolor = 0;
                        if (sdesigner != "rtext")
                        {
                            // For the Office designers, the integer in the _colorreplace property
                            // picks which c_ attribute holds the colour variant; a missing or
                            // non-numeric value gives 0, that is "c_0".
                            System.Xml.XmlElement xecolor = GetXmlByName(xematter, "property", "_colorreplace");
                            if (xecolor != null)
                                int.TryParse(xecolor.InnerText, out icolor);
                        }
                        foreach (System.Xml.XmlElement xesub in xematter.ChildNodes)
                        {
                            if (xesub.Name != "source")
                                continue;
                            ssource = StringOperate.GetRootPath(xesub.InnerText);
                            if (!System.IO.File.Exists(ssource))
                                bmissing = true;
                            xesub.InnerText = ssource;
                            if (sdesigner != "rtext")
                            {
                                // A relative path in that attribute is resolved and written back,
                                // so a later check finds it already rooted.
                                scolorfile = xesub.GetAttribute("c_" + icolor);
                                if (!System.IO.Path.IsPathRooted(scolorfile))
                                {
                                    scolorfile = StringOperate.GetRootPath(scolorfile);
                                    xesub.SetAttribute("c_" + icolor, scolorfile);
                                }
                            }
                        }
                        sback = StringOperate.GetRootPath(xematter.GetAttribute("_source"));
                        ssource = sback;
                        // Deletion needs both conditions: a missing _source file and at least one
                        // missing source path. If either is present, the matter is kept and
                        // checked for regeneration.
                        if (!System.IO.File.Exists(sback) && bmissing)
                        {
                            lstDelete.Add(xematter);
                        }
                        else
                        {
                            // The 64 defaults survive only when there is no parent. int.TryParse
                            // writes 0 on failure, so a parent without width or height gives 0.
                            int iwidth = 64, iheight = 64;
                            if (xematter.ParentNode != null)
                            {
                                System.Xml.XmlElement xewindow = (System.Xml.XmlElement)xematter.ParentNode;
                                int.TryParse(xewindow.GetAttribute("width"), out iwidth);
                                int.TryParse(xewindow.GetAttribute("height"), out iheight);
                            }
                            string skey = "";
                            try
                            {
                                System.IO.FileInfo fi = new System.IO.FileInfo(ssource);
                                // The cache key is the designer, then width and height as 4 hex
                                // digits each, the file length as 8 hex digits, and the last write
                                // time. For msword at 320 by 240 with 4096 bytes it begins
                                // "msword0140" "00F000001000". The "hh" in the time is the 12-hour
                                // field.
                                skey = sdesigner + iwidth.ToString("X4") + iheight.ToString("X4") + fi.Length.ToString("X8") + fi.LastWriteTime.ToString("yyyyMMddhhmmss");
                            }
                            catch (Exception ex)
                            {
                                // A failure reading the file shows its message and leaves skey
                                // empty. That triggers preparation unless _parpid is also empty
                                // and no source is missing.
                                MessageBox.Show(ex.Message);
                            }
                            // A key that differs from the stored _parpid, or any missing source,
                            // runs the nPrepare dialog with the run temp and absolute directories.
                            // Any result other than OK lists the matter for deletion.
                            if (sparpid != skey || bmissing)
                            {
                                elvelia.Transform.nPrepare fprepare = new elvelia.Transform.nPrepare(xematter, DataCenter.GetRunTemp(), DataCenter.GetAbsDir());
                                if (fprepare.ShowDialog(DataCenter.uiMain) != DialogResult.OK)
                                    lstDelete.Add(xematter);
                                fprepare.Close();
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
            return xematter;
        }
    }

}
