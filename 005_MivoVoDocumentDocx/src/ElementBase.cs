/*
 * Base for named tree nodes: holds an id and a title that are fixed at construction, plus a child
 * list that callers fill through Elements.
 */
using System.Collections.Generic;

namespace MivoVo.Document.Docx
{
    public class ElementBase
    {
        protected readonly string _id;
        protected readonly string _title;
        /// <summary>
        /// Created once in the constructor and never replaced, so Elements is never null.
        /// </summary>
        protected readonly List<ElementBase> _elements;

        protected ElementBase(string id, string title)
        {
            _id = id;
            _title = title;
            _elements = new List<ElementBase>();
        }

        public string Id
        {
            get { return _id; }
        }

        public string Title
        {
            get { return _title; }
        }

        public List<ElementBase> Elements
        {
            get { return _elements; }
        }
    }
}
