// Part of the stand-in for the PLM cloud servers (core GraphQL, gateway GraphQL, REST, file storage).
// It is not the real service: it keeps its data in memory and computes each answer from the requests.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace CloudApi
{
    /// <summary>
    /// The service's data: one company and library, the users (one per token), components (with their
    /// change orders), families, releases, variant groups, PDM files, uploads, images, documents and analytics.
    /// Components are kept in the core API's shape; the gateway gets a flat view of them.
    /// </summary>
    public class Store
    {
        /// <summary>Revision letters; I, O, Q, S, X and Z are not used.</summary>
        private const string Letters = "ABCDEFGHJKLMNPRTUVWY";
        private static readonly string[] Vendors = { "ALTIUM", "CYNOVIA", "MCAD", "ONSHAPE", "SWX", "NX", "SWX_CAD", "SWX_PDM", "VALISPACE" };
        private readonly string baseUrl;
        private readonly Dictionary<string, int> counters = new Dictionary<string, int>();
        private DateTime clock = DateTime.UtcNow;

        public readonly object Gate = new object();
        public readonly JObject Company, Library;
        public readonly Dictionary<string, JObject> Users = new Dictionary<string, JObject>();
        public readonly List<JObject> Components = new List<JObject>(), Families = new List<JObject>(),
            Releases = new List<JObject>(), Groups = new List<JObject>(), PdmFiles = new List<JObject>(), Analytics = new List<JObject>();
        public readonly Dictionary<string, JObject> Uploads = new Dictionary<string, JObject>(), Documents = new Dictionary<string, JObject>();
        /// <summary>File contents: uploads by key, PDM files by "pdmId/revision", images and documents by id.</summary>
        public readonly Dictionary<string, byte[]> Blobs = new Dictionary<string, byte[]>();

        public Store(string baseUrl, string pdmType)
        {
            this.baseUrl = baseUrl;
            JObject Cat(string code, string name, string shortName, bool isDefault) => new JObject
            {
                ["id"] = NewId(), ["code"] = code, ["name"] = name, ["shortName"] = shortName, ["type"] = "MECHANICAL", ["unitOfMeasure"] = "EACH",
                ["isAllowedInPartAndAssembly"] = true, ["isDefaultCategory"] = isDefault, ["tags"] = new JArray("MCAD"), ["specs"] = new JArray()
            };
            Company = new JObject { ["id"] = NewId(), ["name"] = "Stand-in Company", ["categories"] = new JArray(Cat("910", "Mechanical Part", "PRT", true), Cat("920", "Assembly", "ASY", false)) };
            var rules = new JObject { ["useTwoVariableScheme"] = false, ["counterLength"] = 5, ["familyCounterLength"] = 3, ["counterDelimiter"] = "-" };
            Library = new JObject
            {
                ["id"] = NewId(), ["name"] = "General", ["type"] = "GENERAL", ["cpnRules"] = new JObject { ["base"] = rules, ["component"] = rules.DeepClone() },
                ["familyCategories"] = new JArray(new JObject { ["category"] = "MP", ["name"] = "Machined Parts" }),
                ["cad"] = new JObject { ["pdm"] = new JObject { ["id"] = NewId(), ["type"] = pdmType, ["checkinPermissions"] = "READ_WRITE" } }
            };
        }

        private static string NewId() => Guid.NewGuid().ToString("N").Substring(0, 24);

        /// <summary>A timestamp later than every one handed out before.</summary>
        private string Now()
        {
            var now = DateTime.UtcNow;
            clock = now > clock ? now : clock.AddMilliseconds(1);
            return clock.ToString("o");
        }

        private int Next(string key) => counters[key] = (counters.TryGetValue(key, out int n) ? n : 0) + 1;

        private static List<string> Strings(JToken t) => t?.Type == JTokenType.Array ? t.Select(x => (string)x).ToList() : new List<string>();

        private static JObject Input(Field f) => f.Args["input"] as JObject ?? throw new ApiError($"{f.Name} needs an input.");

        private JObject Comp(string id) => Components.FirstOrDefault(c => (string)c["id"] == id) ?? throw new ApiError($"Component {id} not found.");

        /// <summary>The user a token stands for; the first token seen is the PDM admin.</summary>
        public JObject UserFor(string token)
        {
            if (!Users.TryGetValue(token, out var user))
            {
                int n = Users.Count + 1;
                Users[token] = user = new JObject
                {
                    ["id"] = NewId(), ["email"] = $"user{n}@cloudapi.test", ["firstName"] = "User", ["lastName"] = n.ToString(),
                    ["cad"] = new JObject { ["pdm"] = new JObject { ["id"] = NewId(), ["role"] = n == 1 ? "ADMIN" : "USER", ["library"] = Library["cad"]["pdm"].DeepClone() } }
                };
            }
            return user;
        }

        // ---------------------------------------------------------------- the core API (/graphql)

        public Dictionary<string, Func<Field, JToken>> Core(JObject user) => new Dictionary<string, Func<Field, JToken>>
        {
            ["componentsByIds"] = f => new JArray(Strings(f.Args["ids"]).Select(id => Components.FirstOrDefault(c => (string)c["id"] == id)).Where(c => c != null)),
            ["components"] = f => new JObject { ["connection"] = Connection(Search(f.Args["search"] as JObject), (int?)f.Sub("connection")?.Args["first"]) },
            ["families"] = f => new JArray(Families),
            ["userById"] = f => UserView((string)f.Args["id"] ?? (string)user["id"]),
            ["createComponent"] = f => Create(Input(f), (bool?)Input(f)["cpn"]?["createFreeFormCpn"] == true ? (string)Input(f)["cpn"]["displayValue"] : null),
            ["updateComponent"] = f => Update(Comp((string)Input(f)["id"]), Input(f)),
            ["createFamily"] = f => CreateFamily((string)Input(f)["familyCategory"]),
            ["createChangeOrder"] = f => CreateChangeOrder(Input(f), user),
            ["initiateCheckIn"] = f => InitiateCheckIn(Input(f), user),
            ["completeCheckIn"] = f => CompleteCheckIn(Input(f), user),
            ["performComponentAction"] = f => PerformComponentAction(Input(f), user),
            ["syncFiles"] = f => SyncFiles(Input(f)),
        };

        private IEnumerable<JObject> Search(JObject search)
        {
            bool Has(JToken value, string part) => part == null || ((string)value ?? "").IndexOf(part, StringComparison.OrdinalIgnoreCase) >= 0;
            return Components.Where(c => Has(c["name"], (string)search?["name"]) && Has(c["cpn"]["displayValue"], (string)search?["cpn"]));
        }

        /// <summary>
        /// Only first is read, and every page starts at the first match. An after cursor is never
        /// read, and pageInfo has no hasPreviousPage or startCursor. The GraphQL cursor connections
        /// specification has a connection take after and return all four pageInfo fields.
        /// </summary>
        private static JObject Connection(IEnumerable<JObject> found, int? first)
        {
            var all = found.ToList();
            var page = all.Take(first ?? all.Count).ToList();
            return new JObject
            {
                ["totalCount"] = all.Count,
                ["edges"] = new JArray(page.Select(c => new JObject { ["cursor"] = c["id"], ["node"] = c })),
                ["pageInfo"] = new JObject { ["hasNextPage"] = all.Count > page.Count, ["endCursor"] = page.LastOrDefault()?["id"] }
            };
        }

        private JObject UserView(string id)
        {
            var user = Users.Values.FirstOrDefault(u => (string)u["id"] == id) ?? throw new ApiError($"User {id} not found.");
            var view = (JObject)user.DeepClone();
            view["activeLibrary"] = Library.DeepClone();
            view["primaryCompany"] = Company.DeepClone();
            return view;
        }

        /// <summary>
        /// A new component. Its CPN is the free-form value when one is asked for, else the family (or
        /// the category's code), the delimiter and the next counter of that prefix.
        /// </summary>
        private JObject Create(JObject input, string freeFormCpn, string vendor = null)
        {
            string name = (string)input["name"], category = (string)input["category"], family = (string)input["family"];
            if (string.IsNullOrWhiteSpace(name)) throw new ApiError("A component needs a name.");
            var cat = category == null ? null : Company["categories"].FirstOrDefault(c => (string)c["name"] == category || (string)c["code"] == category)
                ?? throw new ApiError($"Category {category} not found.");
            JObject cpn;
            if (freeFormCpn != null)
            {
                if (Components.Any(c => (string)c["cpn"]["displayValue"] == freeFormCpn)) throw new ApiError($"CPN {freeFormCpn} is already in use.");
                cpn = new JObject { ["displayValue"] = freeFormCpn, ["isFreeFormOverride"] = true };
            }
            else
            {
                if (family != null && !Families.Any(f => (string)f["value"] == family)) throw new ApiError($"Family {family} not found.");
                string prefix = family ?? (string)cat?["code"] ?? throw new ApiError("A category or a family is needed for the CPN.");
                var rules = Library["cpnRules"]["component"];
                string counter = Next("cpn:" + prefix).ToString().PadLeft((int)rules["counterLength"], '0');
                cpn = new JObject { ["displayValue"] = prefix + rules["counterDelimiter"] + counter, ["prefix"] = prefix, ["counter"] = counter, ["isFreeFormOverride"] = false };
            }
            string now = Now();
            var comp = new JObject
            {
                ["id"] = NewId(), ["name"] = name, ["category"] = cat?["name"], ["family"] = family, ["cpn"] = cpn, ["status"] = input["status"] ?? "DESIGN",
                ["revisionValue"] = input["revisionValue"] ?? input["revision"] ?? "", ["unitOfMeasure"] = input["unitOfMeasure"] ?? cat?["unitOfMeasure"],
                ["archived"] = false, ["modified"] = false, ["created"] = now, ["lastModified"] = now, ["changeOrders"] = new JArray(), ["documentLinks"] = new JArray(),
                ["vendorInfo"] = new JObject { ["currentVendors"] = new JArray(), ["previousVendors"] = new JArray(), ["isLinked"] = false }
            };
            Apply(comp, input);
            comp.Remove("previousStatus");
            comp["revisionHistory"] = new JArray(Revision(comp, now));
            if (vendor != null) Link(comp, vendor);
            Components.Add(comp);
            return comp;
        }

        private static JObject Revision(JObject comp, string created) => new JObject
        {
            ["id"] = NewId(), ["name"] = comp["name"], ["created"] = created, ["revisionValue"] = comp["revisionValue"], ["status"] = comp["status"], ["subRevisions"] = new JArray()
        };

        /// <summary>Copies the fields an input sets onto the component; true when one changed.</summary>
        private bool Apply(JObject comp, JObject input)
        {
            bool changed = false;
            foreach (var p in input.Properties())
            {
                string name = p.Name == "revision" ? "revisionValue" : p.Name == "documents" ? "documentLinks" : p.Name;
                JToken value = p.Value;
                if (value.Type == JTokenType.Null) continue;
                switch (name)
                {
                    case "category":
                        value = Company["categories"].FirstOrDefault(c => (string)c["name"] == (string)value || (string)c["code"] == (string)value)?["name"]
                            ?? throw new ApiError($"Category {value} not found.");
                        break;
                    case "children":
                        value = new JArray(value.Select(ch => new JObject
                        {
                            ["component"] = new JObject { ["id"] = Comp((string)(ch["component"] ?? ch["componentId"]))["id"] },
                            ["quantity"] = ch["quantity"], ["refDes"] = ch["refDes"], ["notes"] = ch["notes"]
                        }));
                        break;
                    case "documentLinks":
                        value = DocumentLinks(value);
                        break;
                    case "status":
                        if (!JToken.DeepEquals(comp["status"], value)) comp["previousStatus"] = comp["status"];
                        break;
                    case "name": case "description": case "eid": case "family": case "procurement": case "unitOfMeasure": case "revisionValue":
                    case "archived": case "specs": case "imageIds": case "mass": case "mode":
                        break;
                    default:
                        continue;
                }
                if (JToken.DeepEquals(comp[name], value)) continue;
                comp[name] = value.DeepClone();
                changed = true;
            }
            return changed;
        }

        /// <summary>An update: a changed component gets a new sub-revision of its latest revision and is marked modified.</summary>
        private JObject Update(JObject comp, JObject input)
        {
            if (Apply(comp, input))
            {
                string now = Now();
                comp["lastModified"] = now;
                comp["modified"] = true;
                ((JArray)comp["revisionHistory"].Last()["subRevisions"]).Add(Revision(comp, now));
            }
            return comp;
        }

        private JArray DocumentLinks(JToken documents) => new JArray(documents.Select(d =>
        {
            var doc = Documents.TryGetValue((string)d["file"] ?? "", out var known) ? known : throw new ApiError($"Document {d["file"]} not found.");
            return new JObject { ["document"] = new JObject { ["id"] = doc["id"], ["vendor"] = doc["vendor"] }, ["specs"] = d["specs"]?.DeepClone() };
        }));

        private void Link(JObject comp, string appKey)
        {
            string vendor = appKey.ToUpperInvariant().Replace('-', '_');
            if (!Vendors.Contains(vendor)) throw new ApiError($"Unknown application {appKey}.");
            var info = (JObject)comp["vendorInfo"];
            if (!Strings(info["currentVendors"]).Contains(vendor)) ((JArray)info["currentVendors"]).Add(vendor);
            info["isLinked"] = true;
            if (info["originalVendor"] == null) info["originalVendor"] = vendor;
        }

        private JObject CreateFamily(string familyCategory)
        {
            if (!Library["familyCategories"].Any(c => (string)c["category"] == familyCategory)) throw new ApiError($"Family category {familyCategory} not found.");
            var family = new JObject
            {
                ["familyCategory"] = familyCategory,
                ["value"] = familyCategory + Next("family:" + familyCategory).ToString().PadLeft((int)Library["cpnRules"]["base"]["familyCounterLength"], '0'),
                ["cpns"] = new JArray()
            };
            Families.Add(family);
            return family;
        }

        private JObject CreateChangeOrder(JObject input, JObject user)
        {
            string type = (string)input["type"] ?? "ECO", now = Now();
            var comps = Strings(input["componentIds"]).Select(Comp).ToList();
            var order = new JObject
            {
                ["id"] = NewId(), ["name"] = input["name"], ["description"] = input["description"], ["type"] = type, ["status"] = "DRAFT", ["resolution"] = "NONE",
                ["archived"] = false, ["created"] = now, ["con"] = new JObject { ["displayValue"] = $"{type}-{Next("co:" + type):D5}" },
                ["creator"] = new JObject { ["id"] = user["id"], ["email"] = user["email"] },
                ["history"] = new JArray(new JObject { ["created"] = now, ["action"] = "CREATED" }), ["approvers"] = new JArray(),
                ["components"] = new JArray(comps.Select(c => new JObject { ["id"] = c["id"] }))
            };
            foreach (var c in comps) ((JArray)c["changeOrders"]).Add(order.DeepClone());
            return order;
        }

        // ---------------------------------------------------------------- hosted PDM (core API, cad.pdm)

        private JObject FileOf(string plmId) => PdmFiles.FirstOrDefault(f => (string)f["root"]["id"] == plmId);

        private static bool AdminOverride(JObject input, JObject user)
        {
            bool admin = (bool?)input["adminOverride"] ?? false;
            if (admin && (string)user["cad"]["pdm"]["role"] != "ADMIN") throw new ApiError("Only a PDM admin may override.");
            return admin;
        }

        /// <summary>A file already in PDM can only be checked in by the user who has it checked out, or with an admin override.</summary>
        private void CheckLock(JObject file, JObject user, bool admin)
        {
            string owner = (string)file?["lockOwner"];
            if (file == null || admin || owner == (string)user["id"]) return;
            throw new ApiError(owner == null ? $"{file["filePath"]} is not checked out." : $"{file["filePath"]} is checked out by {Actor(owner)["email"]}.");
        }

        private JObject Actor(string userId) => userId == null ? null : Users.Values.Where(u => (string)u["id"] == userId)
            .Select(u => new JObject { ["id"] = u["id"], ["email"] = u["email"] }).FirstOrDefault();

        private JObject PdmView(JObject file) => new JObject
        {
            ["id"] = file["id"], ["filePath"] = file["filePath"], ["revision"] = file["revision"], ["lastActionAt"] = file["lastActionAt"],
            ["lastActor"] = Actor((string)file["lastActor"]), ["lockOwner"] = Actor((string)file["lockOwner"]), ["library"] = Library["cad"]["pdm"].DeepClone(),
            ["root"] = file["root"].DeepClone(), ["components"] = file["components"].DeepClone()
        };

        private JObject Act(JObject file, JObject user)
        {
            file["lastActor"] = user["id"];
            file["lastActionAt"] = Now();
            Comp((string)file["root"]["id"])["cad"] = new JObject { ["pdm"] = PdmView(file) };
            return PdmView(file);
        }

        private JObject NewFile(string plmId)
        {
            var file = new JObject { ["id"] = NewId(), ["revision"] = 0, ["root"] = new JObject { ["id"] = plmId }, ["components"] = new JArray(new JObject { ["id"] = plmId }) };
            PdmFiles.Add(file);
            return file;
        }

        /// <summary>Hands out one upload URL per component and path.</summary>
        private JArray InitiateCheckIn(JObject input, JObject user)
        {
            List<string> ids = Strings(input["plmIds"]), paths = Strings(input["filePaths"]);
            if (ids.Count != paths.Count) throw new ApiError("plmIds and filePaths differ in length.");
            bool admin = AdminOverride(input, user);
            var answer = new JArray();
            for (int i = 0; i < ids.Count; i++)
            {
                Comp(ids[i]);
                CheckLock(FileOf(ids[i]), user, admin);
                if (PdmFiles.Any(f => (string)f["filePath"] == paths[i] && (string)f["root"]["id"] != ids[i])) throw new ApiError($"{paths[i]} belongs to another component.");
                string key = NewId();
                Uploads[key] = new JObject { ["plmId"] = ids[i], ["filePath"] = paths[i] };
                answer.Add(new JObject { ["plmId"] = ids[i], ["uploadUrl"] = baseUrl + "files/" + key });
            }
            return answer;
        }

        /// <summary>Makes each uploaded file the next revision of its component's PDM file and releases the lock.</summary>
        private JArray CompleteCheckIn(JObject input, JObject user)
        {
            List<string> ids = Strings(input["plmIds"]), paths = Strings(input["filePaths"]);
            bool admin = AdminOverride(input, user);
            var answer = new JArray();
            for (int i = 0; i < ids.Count; i++)
            {
                string key = Uploads.Where(u => (string)u.Value["plmId"] == ids[i] && (string)u.Value["filePath"] == paths.ElementAtOrDefault(i) && Blobs.ContainsKey(u.Key))
                    .Select(u => u.Key).FirstOrDefault() ?? throw new ApiError($"No file was uploaded for {paths.ElementAtOrDefault(i)}.");
                var file = FileOf(ids[i]);
                CheckLock(file, user, admin);
                file = file ?? NewFile(ids[i]);
                int revision = (int)file["revision"] + 1;
                Blobs[$"{file["id"]}/{revision}"] = Blobs[key];
                Blobs.Remove(key);
                Uploads.Remove(key);
                file["revision"] = revision;
                file["filePath"] = paths[i];
                file["lockOwner"] = null;
                answer.Add(Act(file, user));
            }
            return answer;
        }

        /// <summary>Check-out locks each file for the user; check-in unlocks it as a new revision.</summary>
        private JArray PerformComponentAction(JObject input, JObject user)
        {
            foreach (string field in new[] { "action", "filePaths", "idType" })
            {
                if (input[field] == null || input[field].Type == JTokenType.Null)
                    throw new ApiError($"Field \"PdmMutationPerformComponentActionInput.{field}\" of a required type was not provided.");
            }
            List<string> ids = Strings(input["ids"]), paths = Strings(input["filePaths"]);
            bool admin = AdminOverride(input, user), byPlmId = (string)input["idType"] == "PLM";
            var answer = new JArray();
            for (int i = 0; i < ids.Count; i++)
            {
                var file = byPlmId ? FileOf(ids[i]) : PdmFiles.FirstOrDefault(f => (string)f["id"] == ids[i]);
                string owner = (string)file?["lockOwner"];
                if ((string)input["action"] == "CHECKOUT")
                {
                    if (file == null) throw new ApiError($"{ids[i]} has no file in PDM.");
                    if (owner != null && owner != (string)user["id"] && !admin) throw new ApiError($"{file["filePath"]} is checked out by {Actor(owner)["email"]}.");
                    file["lockOwner"] = user["id"];
                }
                else
                {
                    CheckLock(file, user, admin);
                    file = file ?? (byPlmId ? NewFile((string)Comp(ids[i])["id"]) : throw new ApiError($"PDM file {ids[i]} not found."));
                    file["revision"] = (int)file["revision"] + 1;
                    file["filePath"] = paths.ElementAtOrDefault(i) ?? file["filePath"];
                    file["lockOwner"] = null;
                }
                answer.Add(Act(file, user));
            }
            return answer;
        }

        /// <summary>Every PDM file, with its state against the revisions the client says it has and a download URL.</summary>
        private JArray SyncFiles(JObject input)
        {
            var ids = Strings(input["plmIds"]);
            var revisions = input["revisions"]?.Select(r => (int)r).ToList() ?? new List<int>();
            return new JArray(PdmFiles.Select(f =>
            {
                string root = (string)f["root"]["id"], blob = $"{f["id"]}/{f["revision"]}";
                int i = ids.IndexOf(root);
                return new JObject
                {
                    ["plmId"] = root, ["plmIds"] = new JArray(f["components"].Select(c => c["id"])), ["pdmId"] = f["id"], ["filePath"] = f["filePath"], ["revision"] = f["revision"],
                    ["fileState"] = i < 0 || i >= revisions.Count ? "absent" : revisions[i] == (int)f["revision"] ? "upToDate" : "outdated",
                    ["downloadUrl"] = Blobs.ContainsKey(blob) ? baseUrl + "files/" + blob : null,
                    ["lockOwnerId"] = f["lockOwner"], ["lockOwnerType"] = f["lockOwner"]?.Type == JTokenType.String ? "USER" : "NONE"
                };
            }));
        }

        // ---------------------------------------------------------------- the gateway (/graphql/preview)

        public Dictionary<string, Func<Field, JToken>> Gateway(JObject user) => new Dictionary<string, Func<Field, JToken>>
        {
            ["createComponent"] = f => Flat(Create(Input(f), (bool?)Input(f)["overrideWithFreeFormCpn"] == true ? (string)Input(f)["name"] : null, (string)Input(f)["vendor"])),
            ["updateComponent"] = f => Flat(Update(Comp((string)f.Args["id"]), Input(f))),
            ["linkApplication"] = f =>
            {
                var comp = Comp((string)Input(f)["id"]);
                Link(comp, (string)Input(f)["appKey"] ?? "");
                return Flat(comp);
            },
            ["unlinkAllApplications"] = f =>
            {
                var info = (JObject)Comp((string)f.Args["id"])["vendorInfo"];
                info["previousVendors"] = new JArray(Strings(info["previousVendors"]).Union(Strings(info["currentVendors"])));
                info["currentVendors"] = new JArray();
                info["isLinked"] = false;
                return Flat(Comp((string)f.Args["id"]));
            },
            ["searchComponent"] = f =>
            {
                List<string> names = Strings(Input(f)["names"]), cpns = Strings(Input(f)["cpns"]);
                bool Is(JToken value, List<string> wanted) => wanted.Any(w => string.Equals((string)value, w, StringComparison.OrdinalIgnoreCase));
                bool both = (string)Input(f)["operator"] == "and";
                return new JArray(Components.Where(c => both ? Is(c["name"], names) && Is(c["cpn"]["displayValue"], cpns) : Is(c["name"], names) || Is(c["cpn"]["displayValue"], cpns)).Select(Flat));
            },
            ["getNextRevision"] = f =>
            {
                string revision = (string)Input(f)["revision"];
                return new JObject { ["revision"] = NextRevision(string.IsNullOrEmpty(revision) ? (string)Comp((string)Input(f)["componentId"])["revisionValue"] : revision, (string)Input(f)["status"]) };
            },
            ["createRelease"] = f =>
            {
                var release = new JObject
                {
                    ["id"] = NewId(), ["name"] = Input(f)["name"], ["description"] = Input(f)["description"], ["revisions"] = new JArray(),
                    ["components"] = new JArray(Strings(Input(f)["componentsList"]).Select(id => Comp(id)["id"]))
                };
                Releases.Add(release);
                return new JObject { ["relId"] = release["id"] };
            },
            ["addComponentToRelease"] = f => AddComponentToRelease(Input(f)),
            ["updateComponentDocsNoRevChange"] = f =>
            {
                var comp = Comp((string)Input(f)["componentId"]);
                var links = DocumentLinks(Input(f)["documents"] ?? new JArray());
                var revisions = comp["revisionHistory"].Concat(comp["revisionHistory"].SelectMany(r => r["subRevisions"])).ToList();
                foreach (string id in Strings(Input(f)["revisionIds"]))
                    (revisions.FirstOrDefault(r => (string)r["id"] == id) ?? throw new ApiError($"Revision {id} is not a revision of {comp["cpn"]["displayValue"]}."))["documents"] = links.DeepClone();
                comp["documentLinks"] = links;
                return new JObject { ["success"] = true };
            },
            ["createVariant"] = f => CreateVariant(Input(f)),
            ["addToVariantGroup"] = f =>
            {
                var group = GroupOf(Comp((string)Input(f)["rootId"]));
                foreach (var comp in Strings(Input(f)["addedVariants"]).Select(Comp))
                {
                    if (comp["variantGroup"] != null && (string)comp["variantGroup"] != (string)group["id"]) throw new ApiError($"{comp["cpn"]["displayValue"]} is in another variant group.");
                    comp["variantGroup"] = group["id"];
                    if (!Strings(group["items"]).Contains((string)comp["id"])) ((JArray)group["items"]).Add(comp["id"]);
                }
                foreach (var comp in Strings(Input(f)["removedVariants"]).Select(Comp))
                {
                    if ((string)comp["id"] == (string)group["primaryVariant"]) throw new ApiError("The primary variant cannot be removed.");
                    group["items"] = new JArray(Strings(group["items"]).Where(id => id != (string)comp["id"]));
                    comp.Remove("variantGroup");
                }
                return new JObject { ["success"] = true, ["variantGroupId"] = group["id"] };
            },
            ["getVariants"] = f =>
            {
                var group = Groups.FirstOrDefault(g => (string)g["id"] == (string)f.Args["id"]);
                if (group == null) return new JObject { ["success"] = false };
                return new JObject
                {
                    ["id"] = group["id"], ["success"] = true,
                    ["data"] = new JObject { ["primaryVariant"] = group["primaryVariant"], ["items"] = new JArray(group["items"].Select(id => new JObject { ["id"] = id, ["variantGroup"] = group["id"] })) }
                };
            },
        };

        /// <summary>The gateway's flat view of a component: the CPN as text, revision ids and vendor keys.</summary>
        private static JObject Flat(JObject c)
        {
            var flat = new JObject { ["cpn"] = c["cpn"]["displayValue"], ["cpnVariant"] = c["cpn"]["variant"], ["revision"] = c["revisionValue"], ["lastReleaseCmpRev"] = c["lastReleaseRevision"]?["id"] };
            foreach (string name in new[] { "id", "name", "eid", "category", "family", "description", "status", "previousStatus", "procurement", "unitOfMeasure", "archived", "created", "lastModified", "modified", "variantGroup", "specs" })
                flat[name] = c[name]?.DeepClone();
            flat["revisions"] = new JArray(c["revisionHistory"].Select(r => r["id"]));
            flat["children"] = new JArray((c["children"] ?? new JArray()).Select(ch => new JObject { ["component"] = ch["component"]["id"], ["quantity"] = ch["quantity"], ["refDes"] = ch["refDes"], ["notes"] = ch["notes"] }));
            IEnumerable<string> Keys(JToken vendors) => Strings(vendors).Select(v => v.Replace('_', '-'));
            var info = c["vendorInfo"];
            flat["vendorInfo"] = new JObject
            {
                ["currentVendor"] = new JArray(Keys(info["currentVendors"])), ["previousVendor"] = new JArray(Keys(info["previousVendors"])),
                ["isLinked"] = info["isLinked"], ["originalVendor"] = ((string)info["originalVendor"])?.Replace('_', '-')
            };
            return flat;
        }

        /// <summary>Production and obsolete revisions are letters (A, B, ... AA), the others numbers (1, 2, ...).</summary>
        private static string NextRevision(string current, string status)
        {
            if (status != "PRODUCTION" && status != "OBSOLETE") return int.TryParse(current, out int n) ? (n + 1).ToString() : "1";
            if (string.IsNullOrEmpty(current) || !current.All(ch => Letters.IndexOf(ch) >= 0)) return "A";
            var chars = current.ToCharArray();
            for (int i = chars.Length - 1; i >= 0; i--)
            {
                int k = Letters.IndexOf(chars[i]);
                if (k < Letters.Length - 1)
                {
                    chars[i] = Letters[k + 1];
                    return new string(chars);
                }
                chars[i] = Letters[0];
            }
            return Letters[0] + new string(chars);
        }

        /// <summary>Why a revision may not follow the component's current one in a status, or null.</summary>
        private static string RevisionError(JObject comp, string revision, string status)
        {
            bool letters = status == "PRODUCTION" || status == "OBSOLETE";
            if (string.IsNullOrEmpty(revision)) return "A revision is needed.";
            if (letters ? !revision.All(ch => Letters.IndexOf(ch) >= 0) : !revision.All(char.IsDigit))
                return letters ? $"A {status} revision uses the letters {Letters}." : $"A {status} revision is a number.";
            string current = (string)comp["revisionValue"] ?? "";
            bool sameKind = current != "" && (letters ? current.All(char.IsLetter) : current.All(char.IsDigit));
            int order = revision.Length != current.Length ? revision.Length - current.Length : string.CompareOrdinal(revision, current);
            return sameKind && order <= 0 ? $"Revision {revision} does not follow {current}." : null;
        }

        /// <summary>Releases the component at the given (or next) revision, which becomes its last released revision.</summary>
        private JObject AddComponentToRelease(JObject input)
        {
            var release = Releases.FirstOrDefault(r => (string)r["id"] == (string)input["releaseId"]) ?? throw new ApiError($"Release {input["releaseId"]} not found.");
            var given = input["component"] as JObject ?? throw new ApiError("A component is needed.");
            var comp = Comp((string)given["id"]);
            string status = (string)given["status"] ?? (string)comp["status"], revision = (string)given["revision"];
            if (string.IsNullOrEmpty(revision)) revision = NextRevision((string)comp["revisionValue"], status);
            string error = RevisionError(comp, revision, status);
            if (error != null) throw new ApiError(error);
            given = (JObject)given.DeepClone();
            given.Remove("vendor");
            given["revision"] = revision;
            given["status"] = status;
            Apply(comp, given);
            var created = Revision(comp, Now());
            ((JArray)comp["revisionHistory"]).Add(created);
            comp["lastReleaseRevision"] = created.DeepClone();
            comp["modified"] = false;
            ((JArray)release["revisions"]).Add(created["id"]);
            if (!Strings(release["components"]).Contains((string)comp["id"])) ((JArray)release["components"]).Add(comp["id"]);
            return new JObject { ["id"] = created["id"], ["createdRevisionsOfSwx"] = new JArray(created["id"]) };
        }

        private JObject GroupOf(JObject comp)
        {
            var group = Groups.FirstOrDefault(g => (string)g["id"] == (string)comp["variantGroup"]);
            if (group == null)
            {
                Groups.Add(group = new JObject { ["id"] = NewId(), ["primaryVariant"] = comp["id"], ["items"] = new JArray(comp["id"]) });
                comp["variantGroup"] = group["id"];
            }
            return group;
        }

        /// <summary>A copy of the component in its variant group, numbered after the primary variant's CPN.</summary>
        private JObject CreateVariant(JObject input)
        {
            var source = Comp((string)input["id"]);
            var group = GroupOf(source);
            var root = Comp((string)group["primaryVariant"]);
            string number = Next("variant:" + group["id"]).ToString("D2"), now = Now();
            var variant = (JObject)source.DeepClone();
            foreach (string name in new[] { "lastReleaseRevision", "cad", "previousStatus" }) variant.Remove(name);
            variant["id"] = NewId();
            variant["cpn"] = new JObject { ["displayValue"] = $"{root["cpn"]["displayValue"]}-{number}", ["variant"] = number, ["isFreeFormOverride"] = false };
            variant["created"] = variant["lastModified"] = now;
            variant["modified"] = false;
            variant["changeOrders"] = new JArray();
            variant["revisionHistory"] = new JArray(Revision(variant, now));
            if ((bool?)input["inheritVendorInfo"] != true) variant["vendorInfo"] = new JObject { ["currentVendors"] = new JArray(), ["previousVendors"] = new JArray(), ["isLinked"] = false };
            ((JArray)group["items"]).Add(variant["id"]);
            Components.Add(variant);
            return new JObject { ["success"] = true, ["componentId"] = variant["id"] };
        }

        // ---------------------------------------------------------------- REST (images, documents, analytics, revisions)

        /// <summary>The answer of a REST endpoint as {success, errors, data}, or null for a path it does not serve.</summary>
        public JObject Rest(string path, NameValueCollection query, string contentType, byte[] body)
        {
            try
            {
                switch (path.TrimEnd('/').ToLowerInvariant())
                {
                    case "/v1/images":
                    case "/v1/documents":
                        var file = FilePart(contentType, body) ?? throw new ApiError("No file was sent.");
                        string id = NewId();
                        Blobs[id] = file.Item2;
                        if (path.Contains("documents")) Documents[id] = new JObject { ["id"] = id, ["name"] = file.Item1, ["vendor"] = query["vendor"], ["size"] = file.Item2.Length };
                        return Ok(id);
                    case "/v1/solid-works-analytics/create":
                        var analytics = JObject.Parse(Encoding.UTF8.GetString(body));
                        analytics["id"] = NewId();
                        Analytics.Add(analytics);
                        return Ok(analytics["id"]);
                    case "/v1/revision/checkallowedrevisions":
                        var check = JObject.Parse(Encoding.UTF8.GetString(body));
                        string error = RevisionError(Comp((string)check["_id"]), (string)check["revision"], (string)check["status"]);
                        return Ok(new JObject
                        {
                            ["isValid"] = error == null, ["message"] = error ?? $"Revision {check["revision"]} is allowed.",
                            ["errors"] = error == null ? new JArray() : new JArray(error)
                        });
                    default:
                        return null;
                }
            }
            catch (Exception e) when (e is ApiError || e is Newtonsoft.Json.JsonException)
            {
                return Failure(e.Message);
            }
        }

        private static JObject Ok(JToken data) => new JObject { ["success"] = true, ["errors"] = new JArray(), ["data"] = data };

        public static JObject Failure(string message) => new JObject { ["success"] = false, ["errors"] = new JArray(new JObject { ["message"] = message }) };

        /// <summary>The first file of a multipart/form-data body: its file name and bytes.</summary>
        private static Tuple<string, byte[]> FilePart(string contentType, byte[] body)
        {
            var boundary = Regex.Match(contentType ?? "", "boundary=\"?([^\";]+)");
            if (!boundary.Success) return null;
            var latin1 = Encoding.GetEncoding("iso-8859-1");
            foreach (string part in latin1.GetString(body).Split(new[] { "--" + boundary.Groups[1].Value }, StringSplitOptions.None))
            {
                int head = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                var name = head < 0 ? Match.Empty : Regex.Match(part.Substring(0, head), "filename=\"?([^\";\r\n]*)");
                if (!name.Success) continue;
                string content = part.Substring(head + 4);
                return Tuple.Create(name.Groups[1].Value, latin1.GetBytes(content.EndsWith("\r\n") ? content.Substring(0, content.Length - 2) : content));
            }
            return null;
        }
    }
}
