/*
 * A merge template's UID, its Word-document flag and its RTF text.
 */
using System;

namespace Entities.Merge
{
    public class MergeTemplateView
    {
        public Guid UID { get; set; }
        public bool IsWordDoc { get; set; }
        public string RTF { get; set; }
    }
}
