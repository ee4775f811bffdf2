// Part of the stand-in for the PLM cloud servers (core GraphQL, gateway GraphQL, REST, file storage).
// It is not the real service: only as much GraphQL as the client libraries' requests use.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace CloudApi
{
    /// <summary>An error the service reports to the client in the GraphQL errors list or the REST errors list.</summary>
    public class ApiError : Exception
    {
        public ApiError(string message) : base(message) { }
    }

    /// <summary>One selected field: its name, its arguments (variables already filled in) and its sub-selection.</summary>
    public class Field
    {
        public string Name;
        public JObject Args = new JObject();
        public List<Field> Sel;

        public Field Sub(string name) => Sel?.FirstOrDefault(f => f.Name == name);
    }

    /// <summary>
    /// Reads the first operation of a document into its selection set. Inline fragments are merged
    /// into the enclosing selection; aliases, named fragments and directives are not used by the clients.
    /// </summary>
    public class GraphQlDocument
    {
        private static readonly Regex Token = new Regex(@"\.\.\.|[{}()\[\]:$!=@]|""(?:\\.|[^""\\])*""|-?\d[\d.eE+-]*|\w+");
        private readonly List<string> t;
        private readonly JObject vars;
        private int p;

        private GraphQlDocument(string query, JObject variables)
        {
            t = Token.Matches(query ?? "").Cast<Match>().Select(m => m.Value).ToList();
            vars = variables ?? new JObject();
        }

        public static List<Field> Parse(string query, JObject variables)
        {
            var d = new GraphQlDocument(query, variables);
            // Skips "query Name($a: T, ...)" up to the selection set.
            while (d.p < d.t.Count && d.t[d.p] != "{")
            {
                if (d.t[d.p++] == "(") while (d.t[d.p++] != ")") { }
            }
            if (d.p >= d.t.Count) throw new ApiError("Syntax Error: the document has no selection set.");
            return d.Selection();
        }

        private List<Field> Selection()
        {
            var list = new List<Field>();
            p++;
            while (t[p] != "}")
            {
                if (t[p] == "...")
                {
                    p += 3;
                    list.AddRange(Selection());
                    continue;
                }
                var f = new Field { Name = t[p++] };
                if (t[p] == "(")
                {
                    for (p++; t[p] != ")";)
                    {
                        string name = t[p];
                        p += 2;
                        f.Args[name] = Value();
                    }
                    p++;
                }
                if (t[p] == "{") f.Sel = Selection();
                list.Add(f);
            }
            p++;
            return list;
        }

        private JToken Value()
        {
            string s = t[p++];
            if (s == "$") return vars[t[p++]]?.DeepClone() ?? JValue.CreateNull();
            if (s == "{")
            {
                var o = new JObject();
                while (t[p] != "}")
                {
                    string name = t[p];
                    p += 2;
                    o[name] = Value();
                }
                p++;
                return o;
            }
            if (s == "[")
            {
                var a = new JArray();
                while (t[p] != "]") a.Add(Value());
                p++;
                return a;
            }
            return s[0] == '"' || s[0] == '-' || char.IsDigit(s[0]) || s == "true" || s == "false" || s == "null" ? JToken.Parse(s) : new JValue(s);
        }
    }

    /// <summary>Runs a selection set against a table of root-field resolvers and shapes the answer to the selection.</summary>
    public static class GraphQlExecutor
    {
        /// <summary>Input fields whose schema type is an enum: an integer there is refused, as a GraphQL server does.</summary>
        private static readonly HashSet<string> EnumFields = new HashSet<string> { "status", "procurement", "unitOfMeasure", "mode", "type", "vendor", "action", "idType" };

        public static JObject Execute(List<Field> selection, IDictionary<string, Func<Field, JToken>> resolvers)
        {
            var data = new JObject();
            foreach (var f in selection)
            {
                if (resolvers.TryGetValue(f.Name, out var resolve))
                {
                    CheckEnums(f.Args, f.Name);
                    data[f.Name] = Project(resolve(f), f.Sel);
                }
                else if (f.Sel != null)
                {
                    // A namespace field such as cad { pdm { ... } }.
                    data[f.Name] = Execute(f.Sel, resolvers);
                }
                else throw new ApiError($"Cannot query field \"{f.Name}\" on this type.");
            }
            return data;
        }

        /// <summary>Keeps the selected fields only; null and missing fields are left out.</summary>
        public static JToken Project(JToken value, List<Field> selection)
        {
            if (selection == null || value == null) return value;
            if (value is JArray a) return new JArray(a.Select(x => Project(x, selection)));
            if (!(value is JObject o)) return value;
            var r = new JObject();
            foreach (var f in selection)
            {
                var x = o[f.Name];
                if (x != null && !(x is JValue v && v.Value == null)) r[f.Name] = Project(x, f.Sel);
            }
            return r;
        }

        private static void CheckEnums(JToken token, string path)
        {
            if (token is JObject o)
            {
                foreach (var prop in o.Properties())
                {
                    if (EnumFields.Contains(prop.Name) && prop.Value.Type == JTokenType.Integer)
                        throw new ApiError($"Variable \"{path}.{prop.Name}\" got invalid value {prop.Value}; Enum cannot represent non-string value: {prop.Value}.");
                    CheckEnums(prop.Value, path + "." + prop.Name);
                }
            }
            else if (token is JArray a) foreach (var x in a) CheckEnums(x, path);
        }
    }
}
