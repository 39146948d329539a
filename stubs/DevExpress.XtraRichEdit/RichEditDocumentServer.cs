// Stand-in for DevExpress.XtraRichEdit (DevExpress' RichEditDocumentServer), which no package registry serves here.
// Only what ReportsShared's MergeHelper calls: RTF MERGEFIELD mail merge, and the text and merge fields of a .docx.
using System.Collections;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace DevExpress.XtraRichEdit
{
    public enum DocumentFormat { OpenXml }

    public class MailMergeOptions
    {
        public object DataSource { get; set; }
        /// <summary>
        /// ViewMergedData is never read in this stub; in DevExpress it decides whether fields show
        /// merged data or their codes.
        /// </summary>
        public bool ViewMergedData { get; set; }
    }

    public class RichEditOptions
    {
        public MailMergeOptions MailMerge { get; } = new MailMergeOptions();
    }

    public class Document
    {
        private static readonly Regex MergeField = new Regex(@"\{\\field\{\\\*\\fldinst\s+MERGEFIELD\s+(\w+)\s*\}\{\\fldrslt(?:[^{}]|\{[^{}]*\})*\}\}");
        private readonly RichEditOptions _options;

        internal Document(RichEditOptions options)
        {
            _options = options;
        }

        public string RtfText { get; set; }

        public void MailMerge(Document target)
        {
            int start = RtfText.IndexOf(@"\pard");
            if (start < 0) start = RtfText.IndexOf(@"\rtf1") + 5;
            string body = RtfText.Substring(start, RtfText.LastIndexOf('}') - start);
            var copies = ((IEnumerable)_options.MailMerge.DataSource).Cast<object>().Select(record =>
                MergeField.Replace(body, m => Escape(record.GetType().GetProperty(m.Groups[1].Value)?.GetValue(record))));
            target.RtfText = RtfText.Substring(0, start) + string.Join(@"\page ", copies) + "}";
        }

        internal static string Escape(object value)
        {
            return value == null ? string.Empty : Regex.Replace(value.ToString(), @"[\\{}]", @"\$0");
        }
    }

    public class RichEditDocumentServer
    {
        private static readonly XNamespace W = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";

        public RichEditDocumentServer()
        {
            Options = new RichEditOptions();
            Document = new Document(Options);
        }

        public RichEditOptions Options { get; }
        public Document Document { get; }

        /// <summary>
        /// The format argument is ignored: the stub reads only word/document.xml of a .docx,
        /// keeping paragraph text and MERGEFIELD names, whereas DevExpress loads the document in
        /// the format given.
        /// </summary>
        public void LoadDocument(string path, DocumentFormat format)
        {
            XDocument xml;
            using (var zip = new ZipArchive(File.OpenRead(path)))
            using (var stream = zip.GetEntry("word/document.xml").Open())
                xml = XDocument.Load(stream);

            var rtf = new StringBuilder(@"{\rtf1\ansi\pard ");
            foreach (var paragraph in xml.Descendants(W + "p"))
            {
                foreach (var element in paragraph.Descendants())
                {
                    var field = Regex.Match((string)element.Attribute(W + "instr") ?? string.Empty, @"MERGEFIELD\s+""?(\w+)");
                    if (field.Success)
                        rtf.Append(@"{\field{\*\fldinst MERGEFIELD " + field.Groups[1].Value + @"}{\fldrslt }}");
                    else if (element.Name == W + "t" && element.Parent.Parent.Name != W + "fldSimple")
                        rtf.Append(Document.Escape(element.Value));
                }
                rtf.Append(@"\par ");
            }
            Document.RtfText = rtf.Append("}").ToString();
        }
    }
}
