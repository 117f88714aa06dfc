// Stand-in for the Supremes HTML parser (jsoup port): the parsing and selecting are handed on to AngleSharp.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using AngleSharp.Dom;
using AngleSharp.Html.Parser;
using Supremes.Nodes;

namespace Supremes
{
    public static class Dcsoup
    {
        public static Nodes.Document Parse(string html) => new Nodes.Document(new HtmlParser().ParseDocument(html ?? ""));
    }
}

namespace Supremes.Nodes
{
    public class Element
    {
        internal readonly IElement Node;
        internal Element(IElement node) { Node = node; }

        // The element's text with its descendants', whitespace joined into single spaces.
        public string Text => Regex.Replace(Node.TextContent ?? "", @"\s+", " ").Trim();

        public Elements Children => new Elements(Node.Children);

        public Elements SiblingElements => new Elements(Node.ParentElement == null
            ? Enumerable.Empty<IElement>()
            : Node.ParentElement.Children.Where(e => e != Node));

        // CSS selection; jsoup's ":containsOwn(text)" (the element's own text holds text, any case),
        // which AngleSharp does not know, is applied here as a filter after the rest of the selector.
        public Elements Select(string cssQuery)
        {
            var m = Regex.Match(cssQuery, @"^(.*?):containsOwn\((.*)\)$");
            if (!m.Success)
                return new Elements(Node.QuerySelectorAll(cssQuery));
            string rest = m.Groups[1].Value.Trim();
            string text = m.Groups[2].Value.Trim().Trim('"', '\'');
            var found = Node.QuerySelectorAll(rest.Length == 0 ? "*" : rest);
            return new Elements(found.Where(e => OwnText(e).IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0));
        }

        static string OwnText(IElement e) =>
            string.Join("", e.ChildNodes.Where(n => n.NodeType == NodeType.Text).Select(n => n.TextContent));
    }

    public class Document : Element
    {
        internal Document(IDocument document) : base(document.DocumentElement) { }
    }

    public class Elements
    {
        readonly List<Element> items;
        internal Elements(IEnumerable<IElement> nodes) { items = nodes.Select(n => new Element(n)).ToList(); }

        public Element this[int index] => items[index];

        // The first element, or null when there is none.
        public Element First => items.FirstOrDefault();

        // The texts of all the elements, joined by a space.
        public string Text => string.Join(" ", items.Select(e => e.Text).Where(t => t.Length > 0));
    }
}
