// Small working replacement for the outside Templater20 engine, written from this project's templates.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Templater20.Filters;

namespace Templater20
{
    /// <summary>
    /// Fills a template from a view bag: {{ path | Filter | ... }} prints a value, {% if %} ...
    /// {% endif %} and {% for x in list %} / {% foreach x in list %} ... {% endfor %} may nest.
    /// A path is a bag name or loop variable followed by .Member steps (properties or fields).
    /// Values are printed with the current culture; a missing name or member prints empty.
    /// </summary>
    public class Engine
    {
        private static readonly Regex IfTag = new Regex(@"^if\s+([\w.]+)\s*(!=|=|notin|in)\s*(.+)$");
        private static readonly Regex ForTag = new Regex(@"^(?:for|foreach)\s+(\w+)\s+in\s+([\w.]+)$");

        private static readonly Dictionary<string, ITemplaterFilter> FoundFilters = new Dictionary<string, ITemplaterFilter>();

        public string Render(string template, ViewBag viewBag)
        {
            var position = 0;
            var nodes = Parse(template, ref position, null);
            var scope = new Dictionary<string, object>(viewBag.Values);
            var output = new StringBuilder();
            Write(nodes, scope, output);
            return output.ToString();
        }

        /// <summary>
        /// Reads nodes from position up to the closing tag endTag (endif / endfor), or to the end
        /// of the template when endTag is null.
        /// </summary>
        private static List<Node> Parse(string template, ref int position, string endTag)
        {
            var nodes = new List<Node>();
            while (position < template.Length)
            {
                var start = IndexOfTagStart(template, position);
                if (start < 0)
                {
                    nodes.Add(new TextNode(template.Substring(position)));
                    position = template.Length;
                    break;
                }
                if (start > position)
                    nodes.Add(new TextNode(template.Substring(position, start - position)));

                var isValue = template[start + 1] == '{';
                var close = template.IndexOf(isValue ? "}}" : "%}", start + 2, StringComparison.Ordinal);
                if (close < 0)
                    throw new FormatException("Незакрытый тег шаблона: " + template.Substring(start, Math.Min(40, template.Length - start)));
                var content = template.Substring(start + 2, close - start - 2).Trim();
                position = close + 2;

                if (isValue)
                {
                    var parts = content.Split('|').Select(p => p.Trim()).ToArray();
                    nodes.Add(new ValueNode(parts[0], parts.Skip(1).ToArray()));
                    continue;
                }

                if (content == "endif" || content == "endfor")
                {
                    if (content != endTag)
                        throw new FormatException("Лишний тег {% " + content + " %}");
                    return nodes;
                }

                var ifMatch = IfTag.Match(content);
                if (ifMatch.Success)
                {
                    var children = Parse(template, ref position, "endif");
                    nodes.Add(new IfNode(ifMatch.Groups[1].Value, ifMatch.Groups[2].Value, ifMatch.Groups[3].Value.Trim(), children));
                    continue;
                }

                var forMatch = ForTag.Match(content);
                if (forMatch.Success)
                {
                    var children = Parse(template, ref position, "endfor");
                    nodes.Add(new ForNode(forMatch.Groups[1].Value, forMatch.Groups[2].Value, children));
                    continue;
                }

                throw new FormatException("Неизвестный тег {% " + content + " %}");
            }

            if (endTag != null)
                throw new FormatException("Нет тега {% " + endTag + " %}");
            return nodes;
        }

        private static int IndexOfTagStart(string template, int position)
        {
            var value = template.IndexOf("{{", position, StringComparison.Ordinal);
            var block = template.IndexOf("{%", position, StringComparison.Ordinal);
            if (value < 0)
                return block;
            if (block < 0)
                return value;
            return Math.Min(value, block);
        }

        private static void Write(List<Node> nodes, Dictionary<string, object> scope, StringBuilder output)
        {
            foreach (var node in nodes)
                node.Write(scope, output);
        }

        private static object Resolve(string path, Dictionary<string, object> scope)
        {
            var names = path.Split('.');
            object value;
            scope.TryGetValue(names[0], out value);
            for (var i = 1; i < names.Length && value != null; i++)
            {
                var type = value.GetType();
                var property = type.GetProperty(names[i]);
                if (property != null)
                {
                    value = property.GetValue(value, null);
                    continue;
                }
                var field = type.GetField(names[i]);
                value = field != null ? field.GetValue(value) : null;
            }
            return value;
        }

        private static string Format(object value)
        {
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Finds the class with this name that implements ITemplaterFilter in the loaded
        /// assemblies; the instance is kept for later calls.
        /// </summary>
        private static ITemplaterFilter GetFilter(string name)
        {
            lock (FoundFilters)
            {
                ITemplaterFilter filter;
                if (FoundFilters.TryGetValue(name, out filter))
                    return filter;

                foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    if (assembly.IsDynamic)
                        continue;
                    Type[] types;
                    try
                    {
                        types = assembly.GetTypes();
                    }
                    catch (ReflectionTypeLoadException e)
                    {
                        types = e.Types;
                    }
                    var type = types.FirstOrDefault(t => t != null && t.Name == name && !t.IsAbstract && typeof(ITemplaterFilter).IsAssignableFrom(t));
                    if (type != null)
                    {
                        filter = (ITemplaterFilter)Activator.CreateInstance(type);
                        FoundFilters[name] = filter;
                        return filter;
                    }
                }
                throw new InvalidOperationException("Фильтр шаблона " + name + " не найден");
            }
        }

        private abstract class Node
        {
            public abstract void Write(Dictionary<string, object> scope, StringBuilder output);
        }

        private class TextNode : Node
        {
            private readonly string _text;

            public TextNode(string text)
            {
                _text = text;
            }

            public override void Write(Dictionary<string, object> scope, StringBuilder output)
            {
                output.Append(_text);
            }
        }

        private class ValueNode : Node
        {
            private readonly string _path;
            private readonly string[] _filters;

            public ValueNode(string path, string[] filters)
            {
                _path = path;
                _filters = filters;
            }

            public override void Write(Dictionary<string, object> scope, StringBuilder output)
            {
                var text = Format(Resolve(_path, scope));
                foreach (var name in _filters)
                    text = GetFilter(name).Filter(text);
                output.Append(text);
            }
        }

        /// <summary>
        /// Compares the printed value of a path with a literal: "= 1", "!= 1", "in (1, 5)",
        /// "notin (1, 5)".
        /// </summary>
        private class IfNode : Node
        {
            private readonly string _path;
            private readonly string _operation;
            private readonly string[] _literals;
            private readonly List<Node> _children;

            public IfNode(string path, string operation, string literal, List<Node> children)
            {
                _path = path;
                _operation = operation;
                _children = children;
                if (operation == "in" || operation == "notin")
                    _literals = literal.TrimStart('(').TrimEnd(')').Split(',').Select(l => l.Trim()).ToArray();
                else
                    _literals = new[] { literal };
            }

            public override void Write(Dictionary<string, object> scope, StringBuilder output)
            {
                var found = _literals.Contains(Format(Resolve(_path, scope)));
                var isTrue = _operation == "!=" || _operation == "notin" ? !found : found;
                if (isTrue)
                    Engine.Write(_children, scope, output);
            }
        }

        /// <summary>
        /// Repeats its body for every element of an IEnumerable (a string gives its characters);
        /// the loop variable hides a bag value of the same name until the loop ends.
        /// </summary>
        private class ForNode : Node
        {
            private readonly string _variable;
            private readonly string _path;
            private readonly List<Node> _children;

            public ForNode(string variable, string path, List<Node> children)
            {
                _variable = variable;
                _path = path;
                _children = children;
            }

            public override void Write(Dictionary<string, object> scope, StringBuilder output)
            {
                var value = Resolve(_path, scope);
                if (value == null)
                    return;
                var list = value as IEnumerable;
                if (list == null)
                    throw new InvalidOperationException("Значение " + _path + " шаблона не является списком");

                object hidden;
                var hasHidden = scope.TryGetValue(_variable, out hidden);
                foreach (var item in list)
                {
                    scope[_variable] = item;
                    Engine.Write(_children, scope, output);
                }
                if (hasHidden)
                    scope[_variable] = hidden;
                else
                    scope.Remove(_variable);
            }
        }
    }
}
