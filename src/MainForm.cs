/*
 * Manages database connection entries stored in Active Directory. Each entry is a container under
 * an organizational unit of the domain root, holding one serviceConnectionPoint with the
 * connection details and groups whose members get DataManager, Modeller or Viewer access. The form
 * starts on the login pane when the machine is outside a domain; otherwise it starts on the main
 * pane. The first time the main pane becomes visible, SetupMainPane runs DBEntry.InitData, which
 * loads the directory users and every entry and hands each entry back through a callback. Edits
 * wait in DirectoryEntry property caches until Save. Each DBEntry reports dirty or clean through
 * ChangesSaved, which toggles the toolbar and entry list. The static user maps and ADAuth are
 * shared by all entries and must be filled before any entry is built.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;
using System.Linq;
using System.Windows.Forms;
using System.Text;

namespace LorneNia
{
	public partial class MainForm : Form
	{
		// abstraction for the ActiveDirectory service connection entries
		private struct IcADEntry { 
			public string Name { get; set; }
			public string DBType { get; set; }
			public string DBServer { get; set; }
			public string DBName { get; set; }
			public string DBLogin { get; set; }
			public string DBPassword { get; set; }
		}

		// A helper class to wrap DirectoryEntry functionality
		private class DBEntry
		{
			/// <summary>
			/// User2Dn maps samAccountName to distinguished name and Dn2User is its inverse;
			/// InitData rebuilds both, and every entry uses them to translate group members.
			/// </summary>
			[Browsable(false)]
			public static Dictionary<string, string> User2Dn;
			[Browsable(false)]
			public static Dictionary<string, string> Dn2User;
			[Browsable(false)]
			public static DirectoryEntry icRootDE;

			/// <summary>
			/// Backing delegates for the public ChangesSaved and Deleted events; the bool argument
			/// is true for clean (saved or cancelled) and false for pending changes.
			/// </summary>
			event EventHandler<bool> _changesSaved;
			event EventHandler _deleted;

			DirectoryEntry _ADSCP;
			/// <summary>
			/// Built lazily by Users: index 0 holds all users, and indexes 1 to 3 hold the members
			/// of the group whose GroupId has that value.
			/// </summary>
			string[][] _users;
			string _cn;
			string _dn;
			bool _isNew = false;
			Dictionary<GroupId, DirectoryEntry> _groups;
			DirectoryEntry _de;

			public static string LDAPPath(string server, string rest)
			{
				return ((server == null || server == "") ? "LDAP://" : "LDAP://" + server + "/") + rest;
			}

			/// <summary>
			/// Domain.GetComputerDomain throws when the computer is not joined to a domain, and any
			/// exception counts as not in a domain; each NewDirEntry repeats this lookup.
			/// </summary>
			public static bool IsInDomain() {
				try {
					Domain.GetComputerDomain();
					return true;
				} catch (Exception) {
					return false;
				}
			}
			/// <summary>
			/// Inside a domain it binds serverless with the current credentials; outside one it
			/// binds to ADAuth.Server with ADAuth's user and password, so btnLogin must fill ADAuth
			/// first.
			/// </summary>
			public static DirectoryEntry NewDirEntry(string path) {
				return IsInDomain() ? new DirectoryEntry("LDAP://" + path) :
					new DirectoryEntry(String.Format("LDAP://{0}/{1}", ADAuth.Server, path), ADAuth.User, ADAuth.Pass);
			}

			//initialize the global user2Dn and Dn2User and bring in the list of defined databases
			public static void InitData(EventHandler<DBEntry> dbInited)
			{
				// defaultNamingContext gives the domain root DN, and the context OU's DN is formed
				// by prefixing its RDN to it.
				DirectoryEntry rootDSE = NewDirEntry("RootDSE");
				string ldapRoot = rootDSE.Properties["defaultNamingContext"][0].ToString(),
					icRoot = "ou=Telvitra-Context," + ldapRoot;

				var dr = NewDirEntry(ldapRoot);
				DirectorySearcher dirSrch = new DirectorySearcher(dr, "(&(objectCategory=person)(objectClass=user))",
					new string[]{ "samAccountName", "distinguishedName" });
				dirSrch.PageSize = 1000; // without it the server returns its first page only
				// The result collection is disposed once both maps are built; the [0] indexes
				// assume every result carries both requested attributes.
				using (var people = dirSrch.FindAll())
				Dn2User = people.Cast<SearchResult>().ToDictionary(
					r => r.Properties["distinguishedName"][0].ToString(), r => r.Properties["samAccountName"][0].ToString());
				User2Dn = Dn2User.ToDictionary(kv => kv.Value, kv => kv.Key);

				icRootDE = NewDirEntry(icRoot);
				try
				{
					// Reading NativeObject forces the bind, so a missing OU throws here and is
					// then created under the domain root and committed.
					var test = icRootDE.NativeObject;
				}
				catch (DirectoryServicesCOMException)
				{
					rootDSE = NewDirEntry(ldapRoot); 
					icRootDE = rootDSE.Children.Add("ou=Telvitra-Context", "organizationalUnit");
					icRootDE.CommitChanges();
				}
				// The same searcher is reused: first it lists the containers under the OU, one per
				// entry, then with a new filter it searches inside each container.
				dirSrch.SearchRoot = icRootDE;
				dirSrch.Filter = "(objectClass=container)";
				dirSrch.PropertiesToLoad.Clear();
				dirSrch.PropertiesToLoad.AddRange(new string[]{ "cn", "distinguishedName"});

				var entries = dirSrch.FindAll(); //entries -> containers in ou=Telvitra-Context

				dirSrch.Filter = "(|(objectClass=group)(objectClass=serviceConnectionPoint))";
				dirSrch.PropertiesToLoad.Clear();
				dirSrch.PropertiesToLoad.AddRange(new string[]{ "cn", "objectClass", "member", "serviceClassName", "serviceDNSName", "serviceBindingInformation"});
				// SearchRoot is icRootDE itself, so changing its Path per entry moves icRootDE;
				// restoring the path afterwards keeps icRootDE on the OU, which AddDBEntry adds
				// new containers under.
				string savedSearchRoot = dirSrch.SearchRoot.Path;
				foreach (SearchResult entry in entries) {
					// Later assigning ADSCP runs SyncSBI, which fills SBI and the decrypted
					// password from the connection point.
					DBEntry db = new DBEntry {
						DE = entry.GetDirectoryEntry(),
						Cn = entry.Properties["cn"][0].ToString(),
						Dn = entry.Properties["distinguishedName"][0].ToString()
					};
					// When in a domain ADAuth.Server is null, so the path is serverless.
					dirSrch.SearchRoot.Path = LDAPPath(ADAuth.Server, db.Dn);
					using (var dbResults = dirSrch.FindAll())
					foreach (SearchResult dbr in dbResults) {
						string cn = dbr.Properties["cn"][0].ToString();
						// The connection point supplies the entry's details; every other result is
						// a group, mapped to a GroupId by its cn in AddGroup.
						if (dbr.Properties["objectClass"].Contains("serviceConnectionPoint")) {
							var prop = dbr.Properties["serviceClassName"];
							db.DBType = prop.Count > 0 ? prop[0].ToString() : null;
							prop = dbr.Properties["serviceDNSName"];
							db.DBServer = prop.Count > 0 ? prop[0].ToString() : null;
							db.ADSCP = dbr.GetDirectoryEntry();
						} else {
							db.AddGroup(cn, dbr.GetDirectoryEntry());
						}
					}
					// Called once per entry, with a null sender, after its connection point and
					// groups are attached.
					if (dbInited != null) dbInited(null, db);
				}
				entries.Dispose();

				dirSrch.SearchRoot.Path = savedSearchRoot;
			}


			/// <summary>
			/// Shown in the grid and, through DisplayMember, in lbDBs; a new value reaches the
			/// directory only when Save renames the container.
			/// </summary>
			[DisplayName("DB Entry Name")]
			[Description("A descriptive name for the database. It may or may not be the same as DBName")]
			public string Cn {
				get { return _cn; }
				set { _cn = value; }
			}

			[Browsable(false)]
			public string Dn { 
				get { return _dn; }
				set { _dn = value; } 
			}

			/// <summary>
			/// Description, DBServer and DBType read the connection point's property cache
			/// directly; their setters write that cache, committed by ADSCP.CommitChanges in Save.
			/// </summary>
			public string Description {
				get { return (string)ADSCP.Properties["adminDescription"].Value; }
				set { if (ADSCP != null) ADSCP.Properties["adminDescription"].Value = value; }
			}

			[Description("DNS name or IP address of the database server")]
			public string DBServer {
				get { return (string)ADSCP.Properties["serviceDNSName"].Value; }
				set { if (ADSCP != null) ADSCP.Properties["serviceDNSName"].Value = value; }
			}

			/// <summary>
			/// Read-only in the grid because the type comes from the menu item used to create the
			/// entry.
			/// </summary>
			[ReadOnly(true)]
			[Description("Type of Database Server")]
			public string DBType { 
				get { return (string)ADSCP.Properties["serviceClassName"].Value; }
				set { if (ADSCP != null) ADSCP.Properties["serviceClassName"].Value = value; }
			}

			[Category("Service Binding Information")]
			[Description("Database/instance name")]
			public string DBName { 
				get { return SBI.ContainsKey("DATABASE") ? SBI["DATABASE"] : null; }
				set { 
					SBI["DATABASE"] = value; updateADSBI();
				}
			}

			[Category("Service Binding Information")]
			[Description("Database login")]
			public string DBLogin {
				get { return SBI.ContainsKey("USER NAME") ? SBI["USER NAME"] : null; }
				set { 
					SBI["USER NAME"] = value; updateADSBI();
				}
			}

			/// <summary>
			/// The plain value stays in _rawPass for the grid, which masks it; the setter makes
			/// updateADSBI store the encrypted form under SBI["PASSWORD"].
			/// </summary>
			[PasswordPropertyText(true)]
			[Category("Service Binding Information")]
			public string DBPassword {
				get { return _rawPass; }
				set { _rawPass = value; updateADSBI("PASSWORD");}
			}

			[Browsable(false)]
			public Dictionary<string, string> SBI = new Dictionary<string, string>();
			/// <summary>
			/// Counts NotifyChange calls; Save commits the connection point only when it is above
			/// zero, then resets it.
			/// </summary>
			private int _changes = 0;
			private string _rawPass = "";

			[Browsable(false)]
			public bool IsNew { get { return _isNew; } set { _isNew = value;} }

			/// <summary>
			/// Allocated on first read and refreshed by MoveUser, MoveUsers and Cancel; ADGroups
			/// must hold all three groups, or UpdateUsersList throws KeyNotFoundException.
			/// </summary>
			[Browsable(false)]
			public string[][] Users {
				get {
					if (_users == null)
					{
						// The users lists: ALL, DataManager, Modeller, Viewer
						_users = new string[4][];
						UpdateUsersList();
					}
					return _users;
				}
			}

			/// <summary>
			/// The values 1 to 3 double as indexes into Users and into the form's userLVs; index 0
			/// is the all-users list.
			/// </summary>
			public enum GroupId { DataManager=1, Modeller=2, Viewer=3 }

			[Browsable(false)]
			public Dictionary<GroupId, DirectoryEntry> ADGroups
			{
				get { return _groups; }
				set { _groups = value; }
			}


			/// <summary>
			/// The setter runs SyncSBI, so assigning a connection point loads its binding
			/// information into SBI at once.
			/// </summary>
			[Browsable(false)]
			public DirectoryEntry ADSCP
			{
				get { return _ADSCP; }
				set { _ADSCP = value; SyncSBI(); }
			}

			// - move a single user from one group to another
			public void MoveUser(string uName, GroupId? fromGrp, GroupId? toGrp)
			{
				// uName must be a key in User2Dn; a null group means nothing is removed from, or
				// added to, that side.
				string uDN = User2Dn[uName];
				if (fromGrp != null)
					ADGroups[(GroupId)fromGrp].Properties["member"].Remove(uDN);

				if (toGrp != null)
					ADGroups[(GroupId)toGrp].Properties["member"].Add(uDN);

				if (_changesSaved != null) _changesSaved(this, false);

				UpdateUsersList();
			}

			// move a list of users from one group to another
			public void MoveUsers(List<string> uNames, GroupId? fromGrp, GroupId? toGrp)
			{
				// The query is lazy and re-evaluated by each ToList and ToArray below.
				var uDNs = uNames.Select(s => User2Dn[s]);
				if (fromGrp != null)
					uDNs.ToList().ForEach(uDN => ADGroups[(GroupId)fromGrp].Properties["member"].Remove(uDN));

				if (toGrp != null) {
					var members = ADGroups[(GroupId)toGrp].Properties["member"];
					// Only DNs not yet in the target group are added; e.g. a group holding A that
					// receives A and B gains only B.
					members.AddRange(uDNs.Where(dn => !members.Contains(dn)).ToArray());
				}

				if (_changesSaved != null) _changesSaved(this, false);

				UpdateUsersList();
			}

			// run through all access groups and update the "users" lists
			private void UpdateUsersList()
			{
				// Each member DN is mapped back through Dn2User, so every member must be among the
				// users loaded by InitData.
				_users[(int)GroupId.DataManager] = ADGroups[GroupId.DataManager].Properties["member"].Cast<string>().Select(s => Dn2User[s]).ToArray();
				_users[(int)GroupId.Modeller] = ADGroups[GroupId.Modeller].Properties["member"].Cast<string>().Select(s => Dn2User[s]).ToArray();
				_users[(int)GroupId.Viewer] = ADGroups[GroupId.Viewer].Properties["member"].Cast<string>().Select(s => Dn2User[s]).ToArray();
				// Index 0 is every loaded user, whatever their group membership.
				_users[0] = Dn2User.Values.ToArray();
			}

			// link a named access group to a directory entry
			public void AddGroup(string gCn, DirectoryEntry de)
			{
				if (ADGroups == null)
					ADGroups = new Dictionary<GroupId, DirectoryEntry>();
				// Any cn other than DataManager or Modeller maps to Viewer, and a later group
				// mapped to the same GroupId replaces the earlier one.
				GroupId g = gCn == "DataManager" ? GroupId.DataManager : gCn == "Modeller" ? GroupId.Modeller : GroupId.Viewer;
				ADGroups[g] = de;
			}
			
			// save all changes to ActiveDirectory and invoke _changesSaved events
			public void Save()
			{
				// A failed check returns without raising ChangesSaved, so Save and Cancel stay
				// enabled and the entry stays dirty.
				if (DBServer == null || DBName == null || DBLogin == null || DBPassword == null || 
					DBServer == "" || DBName == "" || DBLogin == "" || DBPassword == "") {
					MessageBox.Show("DBServer, DBName, DBLogin and DBPassword are required.", "DB Access Info", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				// At least one user in any of the three groups is required.
				if (Users[(int)GroupId.DataManager].Length + Users[(int)GroupId.Modeller].Length + Users[(int)GroupId.Viewer].Length == 0) {
					MessageBox.Show("Please add users to the access groups.", "DB Access Groups", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				// The container is committed first because the connection point and groups are its
				// children and need it to exist when they are new.
				try { DE.CommitChanges(); }
				catch (Exception ex) {
					MessageBox.Show(ex.Message, "Save AD Node", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				// AddDBEntry calls NotifyChange, so a new entry always commits its connection
				// point; group edits do not count here, since the groups are committed
				// unconditionally below.
				if (_changes > 0) {
					try { ADSCP.CommitChanges(); }
					catch (Exception ex) {
						MessageBox.Show(ex.Message, "Save AD Node Details", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
					_changes = 0;
				}
				foreach (DirectoryEntry de in ADGroups.Values)
					de.CommitChanges();

				// Rename moves the container, so the connection point and groups are looked up
				// again by their relative names under it; the keys are copied with ToList because
				// the loop writes into the same dictionary.
				if (DE.Properties["cn"].Value.ToString() != Cn) {
					DE.Rename("cn=" + Cn);
					ADSCP = DE.Children.Find(ADSCP.Name);
					foreach (var g in ADGroups.Keys.ToList()) ADGroups[g] = DE.Children.Find(ADGroups[g].Name);
				}

				IsNew = false;
				if (_changesSaved != null) _changesSaved(this, true);
			}

			// discard changes from ActiveDirectory and invoke _changesSaved event
			public void Cancel()
			{
				// A new entry was never committed, so Delete only raises Deleted; otherwise
				// RefreshCache drops unsaved values and everything is reloaded from the directory.
				if (IsNew) {
					Delete();
				} else {
					DE.RefreshCache();
					Cn = DE.Properties["cn"].Value.ToString();
					ADSCP.RefreshCache();
					SyncSBI();
					foreach (DirectoryEntry de in ADGroups.Values) {
						de.RefreshCache();
					}
					UpdateUsersList();
				}

				if (_changesSaved != null) _changesSaved(this, true);
			}

			// provide a ChangesSaved event to notify when changes have been saved
			public event EventHandler<bool> ChangesSaved
			{
				add { _changesSaved += value; }
				remove { _changesSaved -= value; }
			}

			// provide a Deleted event to notify when a connection has been deleted
			public event EventHandler Deleted
			{
				add { _deleted += value; }
				remove { _deleted -= value; }
			}

			// notify that an update must be committed to Directory Entry datas
			public void NotifyChange(string propName, object value)
			{
				// propName and value are not stored; only the counter and the dirty notification
				// matter.
				_changes++;
				if (_changesSaved != null) _changesSaved(this, false);
			}
			
			// delete this DB Connection entry
			public void Delete() {
				// DeleteTree removes the container with its connection point and groups; the
				// form's Deleted handler then removes the selected list item, so this must be the
				// selected entry.
				if (!IsNew) DE.DeleteTree();
				if (_deleted != null) _deleted(this, EventArgs.Empty);
			}

			// private directory entry
			[Browsable(false)]
			public DirectoryEntry DE {
				get { return _de; }
				set { _de = value; }
			}

			// end of public interface
			
			private static BlowFishCS.BlowFish bfCrypter = new BlowFishCS.BlowFish(Encoding.ASCII.GetBytes("BLOWFISH-KEY-PLACEHOLDER"));

			// if this is an MS Workgroup, supply these
			public static ADBindingInfo ADAuth = new ADBindingInfo { };

			/// <summary>
			/// Rebuilds the whole multi-valued attribute from SBI as KEY=VALUE strings, skipping
			/// null values; e.g. DATABASE=sales and USER NAME=app give two strings.
			/// </summary>
			private void updateADSBI(string key = "") {
				if (key == "PASSWORD")
					SBI["PASSWORD"] = bfCrypter.Encrypt_CBC(_rawPass);
				string[] values = SBI.Where(kv => kv.Value != null).Select(kv => kv.Key + "=" + kv.Value.ToString()).ToArray(); 
				if (ADSCP != null) ADSCP.Properties["serviceBindingInformation"].Value = values;
			}

			private void SyncSBI()
			{
				// Keys are upper-cased so the property getters find them whatever case the
				// directory holds.
				foreach (var parts in _ADSCP.Properties["serviceBindingInformation"].Cast<string>().Select(s => s.Split('=')))
					SBI[parts[0].ToUpper()] = parts[1];
				if (SBI.ContainsKey("PASSWORD")) _rawPass = bfCrypter.Decrypt_CBC(SBI["PASSWORD"]);
			}
		} // end DBEntry

		/// <summary>
		/// ADAuth is a static field, not a property, so assignments such as DBEntry.ADAuth.Server
		/// change the stored struct itself.
		/// </summary>
		private struct ADBindingInfo { public string Server { get; set; }  public string User { get; set; }  public string Pass { get; set; } }

		// local variables to the form
		ListView[] userLVs;
		/// <summary>
		/// The entry selected in lbDBs, or null when nothing is selected.
		/// </summary>
		DBEntry currDB;

		// simple initialization for our controls
		public MainForm()
		{
			InitializeComponent();
			// The array order matches the Users indexes, because each list's Tag is its index cast
			// to GroupId.
			userLVs = new ListView[] { lbUsers, lbManager, lbModeller, lbViewer };
			for (int i = 0; i < userLVs.Length; ++i)
			{
				ListView lv = userLVs[i];
				// In virtual mode the items come from RetrieveVirtualItem, and the count comes
				// from VirtualListSize, set on selection and in refreshUsers.
				lv.VirtualMode = true;
				lv.View = View.List;
				lv.Tag = (DBEntry.GroupId)i; // 0:users, 1:DataManager, 2:Modeller, 3:Viewer
				lv.ItemDrag += lv_ItemDrag;
				lv.RetrieveVirtualItem += lv_RetrieveVirtualItem;
				lv.SearchForVirtualItem += lv_SearchForVirtualItem;
				lv.DragDrop += lv_DragDrop;
				lv.DragEnter += lv_DragEnter;
			}
			tbAdd.DropDownDirection = ToolStripDropDownDirection.BelowRight;

			// decide whether to show login or mainPane depending on our domain status
			loginPane.Visible = !(mainPane.Visible = DBEntry.IsInDomain());

			toolTip1.SetToolTip(lbUsers, "List of users not granted access to any databases.\r\nTo grant a user access drag it to an access group on the right");
			toolTip1.SetToolTip(lbDBs, "List of database entries defined.\r\nSelect one to edit.\r\nClick +/- on the toolbar to add/remove.");
			lbDBs.DisplayMember = "Cn";
		}

		// provide requested items from our virtual listviews
		private void lv_SearchForVirtualItem(object sender, SearchForVirtualItemEventArgs e)
		{
			// Array.IndexOf yields -1 when the text is absent, which reports no match.
			if (currDB == null) return;
			ListView lv = sender as ListView;
			e.Index = Array.IndexOf(currDB.Users[(int)lv.Tag], e.Text);
		}
		private void lv_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
		{
			if (currDB == null) return;
			ListView lv = sender as ListView;
			e.Item = new ListViewItem(currDB.Users[(int)lv.Tag][e.ItemIndex]);
		}

		// start dragging the selected users of a list
		private void lv_ItemDrag(object sender, ItemDragEventArgs e)
		{
			ListView lv = sender as ListView;
			if (lv != null && lv.SelectedIndices.Count > 0) {
				var names = new List<string>();
				foreach (int i in lv.SelectedIndices) {
					// In virtual mode Items[i] is produced through RetrieveVirtualItem.
					names.Add(lv.Items[i].Text);
				}
					
				// The payload pairs the source list with the names; DragEnter and DragDrop look it
				// up by this exact Tuple type.
				DoDragDrop(Tuple.Create(lv, names), DragDropEffects.Move);
			}
		}

		// populate default lits (DBEntries) and subcribe to the change event
		private void SetupMainPane()
		{
			lbDBs.Items.Clear();
			// Each loaded entry is subscribed to the form's handlers before being listed.
			DBEntry.InitData((object s, DBEntry db) =>
			{
				db.ChangesSaved += DBChangesSaved;
				db.Deleted += DBEntryDeleted;
				lbDBs.Items.Add(db);
			});
			// Selecting index 0 raises SelectedIndexChanged, which sets currDB and sizes the user
			// lists.
			if (lbDBs.Items.Count > 0) lbDBs.SelectedIndex = 0;
		}

		// helper handlers
		private string LDAPPath(string part)
		{
			return DBEntry.LDAPPath(DBEntry.ADAuth.Server, part);
		}

		// event handler to handle changes from currDB
		private void DBChangesSaved(object s, bool arg)
		{
			// Clean (true) enables entry switching, add, delete and refresh and disables Save and
			// Cancel; dirty (false) does the reverse, holding the user on the current entry, and
			// FormClosing reads tbSave.Enabled as the dirty flag.
			lbDBs.Enabled = tbAdd.Enabled = tbDel.Enabled = tbRefresh.Enabled = arg;
			tbSave.Enabled = tbCancel.Enabled = !arg;
			dbProps.Refresh();
			if (arg && lbDBs.SelectedIndex >= 0) lbDBs.Items[lbDBs.SelectedIndex] = lbDBs.SelectedItem; // re-display a name that Cancel reset
			refreshUsers();
		}

		// DragEnter handler: not a valid drop target for its own list or when the target group already holds all dragged users
		private void lv_DragEnter(object sender, DragEventArgs e)
		{
			e.Effect = e.AllowedEffect;
			ListView lv = sender as ListView;

			// Drags from any other source get no drop effect.
			if (!e.Data.GetDataPresent(typeof(Tuple<ListView, List<string>>))) { e.Effect = DragDropEffects.None; return; }

			var dInfo = e.Data.GetData(typeof(Tuple<ListView, List<string>>)) as Tuple<ListView, List<string>>;
			ListView fromLV = dInfo.Item1;
			List<string> names = dInfo.Item2;

			// e.g. dragging a and b onto Modeller when it already holds both leaves Except empty,
			// so the drop is refused; lbUsers always accepts drops from a group.
			if (lv == fromLV || (lv != lbUsers && names.Except(currDB.Users[(int)lv.Tag]).Count() == 0))
				e.Effect = DragDropEffects.None;
		}

		// DragDrop handler: move useres into and out of access list groups
		private void lv_DragDrop(object sender, DragEventArgs e)
		{
			ListView lv = sender as ListView;
			var dInfo = e.Data.GetData(typeof(Tuple<ListView, List<string>>)) as Tuple<ListView, List<string>>;
			ListView fromLV = dInfo.Item1;
			List<string> names = dInfo.Item2;

			// lbUsers carries GroupId 0, which is only used as a target value when the target is a
			// group list.
			var toGrp = (DBEntry.GroupId)lv.Tag;

			// (to != users_list) => add users to toGrp
			if (lv != lbUsers)
				currDB.MoveUsers(names, null, toGrp);

			// (from != users_list) => remove users from fromGrp
			if (fromLV != lbUsers) {
				var fromGrp = (DBEntry.GroupId)fromLV.Tag;
				currDB.MoveUsers(names, fromGrp, null);
			}
			refreshUsers(true);
		}

		// helper function to update display of ListViews
		private void refreshUsers(bool modelChanged = false)
		{
			if (currDB == null) return;
			for (int i = 0; i < userLVs.Length; ++i)
			{
				// VirtualListSize must match the array length so RetrieveVirtualItem indexes stay
				// in range.
				userLVs[i].VirtualListSize = currDB.Users[i].Count();
				userLVs[i].Invalidate();
			}
		}

		// when we select another DBEntry in the LHS
		private void lbDBs_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The grid shows the selection; a null selection clears currDB and empties all four
			// lists.
			var db = (dbProps.SelectedObject = lbDBs.SelectedItem) as DBEntry;
			if (db == null) { currDB = null; foreach (var lv in userLVs) lv.VirtualListSize = 0; return; }
			currDB = db;
			for (int i = 0; i < userLVs.Length; ++i) userLVs[i].VirtualListSize = db.Users[i].Length;
			infoTitle.Text = String.Format("Details for [{0}]", db.Cn);
		}
		
		// add a new DBEntry
		private void AddDBEntry(object sender, EventArgs e)
		{
			var menuItem = sender as ToolStripItem;
			if (menuItem == null || menuItem.Tag == null) return;
				
			string dbType = menuItem.Tag.ToString();
			// The container is named from the current count, e.g. two entries give "cn=New DB 2",
			// and exists only in the cache until Save commits it.
			var de = DBEntry.icRootDE.Children.Add("cn=New DB " + lbDBs.Items.Count, "container");
			var ds = de.Children.Add("cn=scpDBInfo", "serviceConnectionPoint");
			var db = new DBEntry { ADSCP = ds, DE = de, Cn = "New DB " + lbDBs.Items.Count, DBType = dbType, IsNew = true};

			db.ChangesSaved += DBChangesSaved;
			db.Deleted += DBEntryDeleted;
			// Marks the entry dirty, so Save commits the connection point and the form switches to
			// edit mode.
			db.NotifyChange("__new__", "*");

			string[] groups = { "DataManager", "Modeller", "Viewer" };
			foreach (string str in groups)
			{
				var groupDE = de.Children.Add("cn=" + str, "group");
				groupDE.Properties["groupType"].Value = 4; // GROUP_TYPE_LOCAL_GROUP = 4
				groupDE.Properties["instanceType"].Value = 4;
				db.AddGroup(str, groupDE);
			}
			// Items.Add returns the new index; selecting it raises SelectedIndexChanged, which
			// shows the new entry.
			lbDBs.SelectedIndex = lbDBs.Items.Add(db);
		}

		// remove a DB Entry
		private void RemoveDBEntry(object sender, EventArgs e)
		{
			if (currDB == null) return;
			// Delete raises Deleted, which leads to DBEntryDeleted removing the selected item.
			if (MessageBox.Show("Delete this DB entry?", "Confirm Deletion", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
				currDB.Delete();
		}

		// handler for the Deleted evend of DBEntry
		private void DBEntryDeleted(object sender, EventArgs e)
		{
			int i = lbDBs.SelectedIndex;
			if (i >= 0) {
				lbDBs.Items.RemoveAt(i);
				int count = lbDBs.Items.Count;
				// The same index stays selected, or the last one when the last was removed; e.g.
				// removing index 2 of 3 selects index 1.
				if (count > 0) lbDBs.SelectedIndex = i < count ? i : count-1;
			}
		}

		// gets called whenever anything changes in the propertyGrid 
		private void dbProps_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			string propName = e.ChangedItem.PropertyDescriptor.Name;
			// Marks the entry dirty; a name change re-assigns the list item so its text is
			// redrawn.
			currDB.NotifyChange(propName, e.ChangedItem.Value);
			if (propName=="Cn") lbDBs.Items[lbDBs.SelectedIndex] = lbDBs.SelectedItem; // causes re-display of item title
		}

		/// <summary>
		/// Shared by the Save and Cancel buttons, told apart by sender.
		/// </summary>
		private void HandleChanges(object sender, EventArgs e)
		{
			if (currDB == null) return;
			if (sender == tbSave)
				currDB.Save();
			else if (sender == tbCancel)
				currDB.Cancel();
		}

		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (tbSave.Enabled) {
				e.Cancel = MessageBox.Show("Changes have not been saved. OK to exit?", "Confirm Exit", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK;
			}
		}

		private void btnLogin_Click(object sender, EventArgs e)
		{
			loginMsg.Text = "";
			// All three fields need text before any bind is tried.
			if (txtServer.TextLength < 1 || txtUser.TextLength < 1 || txtPass.TextLength < 1) {
				loginMsg.Text = "Please make sure all fields have a valid value";
				return;
			}
			bool succeeded = false;
			// NewDirEntry and LDAPPath read these shared values for every later bind.
			DBEntry.ADAuth.Server = txtServer.Text;
			DBEntry.ADAuth.User = txtUser.Text;
			DBEntry.ADAuth.Pass = txtPass.Text;
			try
			{
				loginMsg.Text = "Connecting...";
				// Update repaints the message at once, since the bind below blocks the UI thread.
				loginMsg.Update();
				btnLogin.Enabled = false;
				Cursor.Current = Cursors.WaitCursor;

				var de = DBEntry.NewDirEntry("RootDSE");
				// Reading NativeObject forces the bind, so a bad server or bad credentials throw
				// here.
				var _ = de.NativeObject;
				succeeded = true;
			}
			catch (Exception ex)
			{
				loginMsg.Text = ex.Message;
			}
			Cursor.Current = Cursors.Default;
			btnLogin.Enabled = true;

			// Making mainPane visible raises VisibleChanged, which loads the data.
			if (succeeded)
				loginPane.Visible = !(mainPane.Visible = true);
		}

		private void mainPane_VisibleChanged(object sender, EventArgs e)
		{
			// The handler unsubscribes after the first load so later visibility changes do not
			// reload; reloads go through tbRefresh.
			if (mainPane.Visible) {
				SetupMainPane();
				mainPane.VisibleChanged -= mainPane_VisibleChanged;
			}
		}

		private void tbRefresh_Click(object sender, EventArgs e)
		{
			// Reloads users and entries from the directory; the button is only enabled when the
			// current entry is clean.
			SetupMainPane();
		}
	}
}
