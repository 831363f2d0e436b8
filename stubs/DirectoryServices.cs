// Stand-in for the Windows-only ADSI client (System.DirectoryServices): only the members that
// MainForm.cs calls, handing the LDAP work to Mono's Novell.Directory.Ldap.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Novell.Directory.Ldap;
using Novell.Directory.Ldap.Asn1;

namespace System.DirectoryServices
{
	public class DirectoryServicesCOMException : Exception
	{
		public DirectoryServicesCOMException(string message, Exception inner) : base(message, inner) { }
	}

	public class DirectoryEntry
	{
		string server, user, pass, schemaClass;
		internal string dn;
		bool isNew;
		readonly Dictionary<string, PropertyValueCollection> props = new Dictionary<string, PropertyValueCollection>(StringComparer.OrdinalIgnoreCase);

		DirectoryEntry() { }
		public DirectoryEntry(string path) : this(path, null, null) { }
		public DirectoryEntry(string path, string username, string password)
		{
			user = username;
			pass = password;
			Path = path;
		}

		// LDAP://server/DN, LDAP://server/RootDSE or LDAP://DN; setting it rebinds
		public string Path {
			get { return "LDAP://" + (server == null ? "" : server + "/") + (dn == "" ? "RootDSE" : dn); }
			set {
				string rest = value.Substring("LDAP://".Length);
				int slash = rest.IndexOf('/'), eq = rest.IndexOf('=');
				if (slash >= 0 && (eq < 0 || slash < eq)) {
					server = rest.Substring(0, slash);
					rest = rest.Substring(slash + 1);
				}
				dn = rest == "RootDSE" ? "" : rest;
				props.Clear();
			}
		}

		public string Name { get { return dn.Split(',')[0]; } }

		/// <summary>
		/// Reads objectClass so that a missing entry throws, then returns this DirectoryEntry
		/// itself, unlike .NET, which returns the entry's native ADSI COM object.
		/// </summary>
		public object NativeObject {
			get { Ldap(c => c.Read(dn, new[] { "objectClass" })); return this; }
		}

		public PropertyCollection Properties { get { return new PropertyCollection(this); } }

		public DirectoryEntries Children { get { return new DirectoryEntries(this); } }

		internal PropertyValueCollection Property(string name)
		{
			PropertyValueCollection values;
			if (!props.TryGetValue(name, out values)) {
				LdapEntry entry = null;
				if (!isNew) Ldap(c => entry = c.Read(dn, new[] { name }));
				props[name] = values = new PropertyValueCollection(entry == null ? null : entry.getAttribute(name));
			}
			return values;
		}

		internal DirectoryEntry Relative(string childDn, string schemaClassName = null)
		{
			return new DirectoryEntry { server = server, user = user, pass = pass, dn = childDn, schemaClass = schemaClassName, isNew = schemaClassName != null };
		}

		public void CommitChanges()
		{
			var changed = props.Where(p => p.Value.Changed).ToList();
			if (isNew) {
				var attrs = new LdapAttributeSet();
				attrs.Add(new LdapAttribute("objectClass", schemaClass));
				foreach (var p in changed.Where(p => p.Value.Count > 0))
					attrs.Add(new LdapAttribute(p.Key, p.Value.Strings()));
				Ldap(c => c.Add(new LdapEntry(dn, attrs)));
			} else if (changed.Count > 0) {
				Ldap(c => c.Modify(dn, changed.Select(p => new LdapModification(LdapModification.REPLACE, new LdapAttribute(p.Key, p.Value.Strings()))).ToArray()));
			}
			isNew = false;
			props.Clear();
		}

		public void Rename(string newName)
		{
			Ldap(c => c.Rename(dn, newName, true));
			dn = newName + dn.Substring(dn.IndexOf(','));
			props.Clear();
		}

		// deletes the entry and all below it (the tree delete control)
		public void DeleteTree()
		{
			Ldap(c => {
				var cons = c.Constraints;
				cons.setControls(new LdapControl("1.2.840.113556.1.4.805", true, null));
				c.Delete(dn, cons);
			});
		}

		public void RefreshCache() { props.Clear(); }

		// a page size above 0 asks for the results page by page (the paged results control), until the server's cookie is empty
		internal SearchResultCollection Search(string filter, List<string> attrs, int pageSize)
		{
			const string pagedResults = "1.2.840.113556.1.4.319";
			var results = new SearchResultCollection();
			Ldap(c => {
				var cons = c.SearchConstraints;
				var cookie = new sbyte[0];
				do {
					if (pageSize > 0)
						cons.setControls(new LdapControl(pagedResults, false, new Asn1Sequence(new Asn1Object[] { new Asn1Integer(pageSize), new Asn1OctetString(cookie) }, 2).getEncoding(new LBEREncoder())));
					var found = c.Search(dn, LdapConnection.SCOPE_SUB, filter, attrs.ToArray(), false, cons);
					while (found.hasMore()) {
						LdapEntry entry;
						try { entry = found.next(); }
						catch (LdapReferralException) { continue; } // AD's continuation references
						var de = Relative(entry.DN);
						foreach (string a in attrs) de.props[a] = new PropertyValueCollection(entry.getAttribute(a));
						results.Add(new SearchResult(de));
					}
					var paged = (found.ResponseControls ?? new LdapControl[0]).FirstOrDefault(ctl => ctl.ID == pagedResults);
					cookie = paged == null ? new sbyte[0] : ((Asn1OctetString)((Asn1Sequence)new LBERDecoder().decode(paged.getValue())).get_Renamed(1)).byteValue();
				} while (cookie.Length > 0);
			});
			return results;
		}

		// one connection a server, kept open as ADSI keeps it, bound again when the credentials change
		// (closing connections races the library's reader thread, whose exception ends the process)
		static readonly Dictionary<string, LdapConnection> connections = new Dictionary<string, LdapConnection>();
		static readonly Dictionary<string, string> boundAs = new Dictionary<string, string>();

		void Ldap(Action<LdapConnection> op)
		{
			string key = server ?? "", credentials = user + "\n" + pass;
			LdapConnection conn;
			try {
				if (!connections.TryGetValue(key, out conn) || !conn.Connected) {
					connections[key] = conn = new LdapConnection();
					boundAs[key] = null;
					conn.Connect(server, 389);
				}
				if (boundAs[key] != credentials) {
					boundAs[key] = null;
					conn.Bind(user, pass);
					boundAs[key] = credentials;
				}
				op(conn);
			} catch (LdapException e) {
				throw new DirectoryServicesCOMException(e.LdapErrorMessage ?? e.Message, e);
			}
		}
	}

	public class PropertyCollection
	{
		readonly DirectoryEntry entry;
		internal PropertyCollection(DirectoryEntry entry) { this.entry = entry; }
		public PropertyValueCollection this[string propertyName] { get { return entry.Property(propertyName); } }
	}

	public class PropertyValueCollection : IEnumerable
	{
		readonly List<object> values = new List<object>();
		internal bool Changed;

		internal PropertyValueCollection(LdapAttribute attr)
		{
			// Every value is kept as the attribute's string form, unlike .NET, which converts
			// values by their syntax, giving integers as int and binary values such as objectGUID
			// as byte arrays.
			if (attr != null) values.AddRange(attr.StringValueArray);
		}

		public object this[int index] { get { return values[index]; } }
		public int Count { get { return values.Count; } }

		// null, one value, or object[] when several; setting null clears, an array sets them all
		public object Value {
			get { return values.Count == 0 ? null : values.Count == 1 ? values[0] : values.ToArray(); }
			set {
				values.Clear();
				if (value is object[]) values.AddRange((object[])value);
				else if (value != null) values.Add(value);
				Changed = true;
			}
		}

		public void Add(object value) { values.Add(value); Changed = true; }
		public void AddRange(object[] value) { values.AddRange(value); Changed = true; }
		public void Remove(object value) { values.Remove(value); Changed = true; }
		public bool Contains(object value) { return values.Contains(value); }
		public IEnumerator GetEnumerator() { return values.GetEnumerator(); }
		internal string[] Strings() { return values.Select(v => Convert.ToString(v)).ToArray(); }
	}

	public class DirectoryEntries
	{
		readonly DirectoryEntry parent;
		internal DirectoryEntries(DirectoryEntry parent) { this.parent = parent; }

		string ChildDn(string name) { return name + "," + parent.dn; }

		public DirectoryEntry Add(string name, string schemaClassName) { return parent.Relative(ChildDn(name), schemaClassName); }

		public DirectoryEntry Find(string name)
		{
			var child = parent.Relative(ChildDn(name));
			var _ = child.NativeObject;
			return child;
		}
	}

	public class DirectorySearcher
	{
		public DirectorySearcher(DirectoryEntry searchRoot, string filter, string[] propertiesToLoad)
		{
			SearchRoot = searchRoot;
			Filter = filter;
			PropertiesToLoad = new List<string>(propertiesToLoad);
		}

		public DirectoryEntry SearchRoot { get; set; }
		public string Filter { get; set; }
		public List<string> PropertiesToLoad { get; private set; }
		public int PageSize { get; set; }

		// a subtree search from the root's current path
		public SearchResultCollection FindAll() { return SearchRoot.Search(Filter, PropertiesToLoad, PageSize); }
	}

	// the results hold no unmanaged handle here, so disposing them has nothing to release
	public class SearchResultCollection : List<SearchResult>, IDisposable
	{
		public void Dispose() { }
	}

	public class SearchResult
	{
		readonly DirectoryEntry entry;
		internal SearchResult(DirectoryEntry entry) { this.entry = entry; }
		public PropertyCollection Properties { get { return entry.Properties; } }
		public DirectoryEntry GetDirectoryEntry() { return entry.Relative(entry.dn); }
	}
}

namespace System.DirectoryServices.ActiveDirectory
{
	/// <summary>
	/// GetComputerDomain always throws InvalidOperationException in this stub, unlike .NET, which
	/// returns the computer's domain and throws ActiveDirectoryObjectNotFoundException only when
	/// the machine is not joined.
	/// </summary>
	public class Domain
	{
		// this machine is in no domain
		public static Domain GetComputerDomain() { throw new InvalidOperationException("This computer is not joined to a domain."); }
	}
}
