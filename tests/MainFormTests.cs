/*
 * Drives MainForm as a user would and checks the results both on the form and in the directory.
 * Private fields are reached by name through reflection to get the form's controls, and private
 * event handlers are invoked directly. Every test has its own instance, so each one gets a new
 * form. The constructor empties and recreates the context OU first, and parallel runs are disabled
 * because all tests share that one OU. Seed writes entries straight through DirectoryEntry,
 * encrypting with the Blowfish instance that MainForm's nested DBEntry type holds, so the form
 * reads them back as its own.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LorneNia.Tests
{
	// Drives MainForm as a user would, against the directory server that stubs/samba.sh starts.
	public class MainFormTests : IDisposable
	{
		const string Server = "127.0.0.1", User = @"TELVITRA\Administrator", Pass = "Adm1n-Pass!";
		/// <summary>
		/// Every DN the tests build hangs under Context, for example Members("Viewer", "Sales")
		/// reads CN=Viewer,CN=Sales,OU=Telvitra-Context,DC=telvitra,DC=test.
		/// </summary>
		const string Domain = "DC=telvitra,DC=test", Context = "OU=Telvitra-Context," + Domain;
		const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
		/// <summary>
		/// Renaming DBEntry or bfCrypter in MainForm makes GetNestedType or GetField return null,
		/// and the type initializer then fails for every test.
		/// </summary>
		static readonly BlowFishCS.BlowFish Crypter = (BlowFishCS.BlowFish)typeof(MainForm).GetNestedType("DBEntry", BindingFlags.NonPublic)
			.GetField("bfCrypter", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		readonly MainForm form = new MainForm();

		public MainFormTests()
		{
			// On the first run the OU does not exist and DeleteTree throws, so the exception is
			// swallowed and setup goes on.
			try { Entry(Context).DeleteTree(); } catch (DirectoryServicesCOMException) { }
			Entry(Domain).Children.Add("ou=Telvitra-Context", "organizationalUnit").CommitChanges();
			// Show is needed for the Visible asserts, because a control reports Visible only while
			// its parent form is shown.
			form.Show();
		}

		public void Dispose() { form.Dispose(); }

		/// <summary>
		/// The name must match a private instance field of MainForm exactly; otherwise GetField
		/// returns null and the call throws NullReferenceException.
		/// </summary>
		T Field<T>(string name) { return (T)typeof(MainForm).GetField(name, Private).GetValue(form); }

		/// <summary>
		/// An exception thrown inside the handler reaches the test wrapped in a
		/// TargetInvocationException.
		/// </summary>
		void Invoke(string method, params object[] args) { typeof(MainForm).GetMethod(method, Private).Invoke(form, args); }

		void Click(string item) { Field<ToolStripItem>(item).PerformClick(); }

		static object Prop(object o, string name) { return o.GetType().GetProperty(name).GetValue(o); }

		/// <summary>
		/// This is the entry that the property grid is editing, which is the one selected in lbDBs.
		/// </summary>
		object CurrentDB { get { return Field<PropertyGrid>("dbProps").SelectedObject; } }

		static DirectoryEntry Entry(string dn) { return new DirectoryEntry("LDAP://" + Server + "/" + dn, User, Pass); }

		static string UserDn(string name) { return "CN=" + name + ",CN=Users," + Domain; }

		/// <summary>
		/// With no members the attribute is empty, so the result is an empty array and not null.
		/// </summary>
		static string[] Members(string group, string db) { return Entry("CN=" + group + ",CN=" + db + "," + Context).Properties["member"].Cast<string>().ToArray(); }

		/// <summary>
		/// The lists are virtual, so items are read by index from 0 up to VirtualListSize minus
		/// one, and each read asks the form for that item.
		/// </summary>
		static string[] Names(ListView lv) { return Enumerable.Range(0, lv.VirtualListSize).Select(i => lv.Items[i].Text).ToArray(); }

		// an entry as the program keeps it: container, cn=scpDBInfo and the three groups, each with a member
		static void Seed(string name, string manager = "alice")
		{
			var db = Entry(Context).Children.Add("cn=" + name, "container");
			// The container is committed before its children are added, since they need their
			// parent to exist in the directory.
			db.CommitChanges();
			var scp = db.Children.Add("cn=scpDBInfo", "serviceConnectionPoint");
			scp.Properties["serviceClassName"].Value = "ORACLE";
			scp.Properties["serviceDNSName"].Value = name + ".db";
			// SelectingAnEntryShowsItsPropertiesAndMembers expects DBPassword to come back as
			// "tiger", so the form must decrypt this value with the same key.
			scp.Properties["serviceBindingInformation"].Value = new[] { "DATABASE=" + name, "USER NAME=scott", "PASSWORD=" + Crypter.Encrypt_CBC("tiger") };
			scp.CommitChanges();
			// Group i gets members[i]: DataManager gets the manager, Modeller gets bob and Viewer
			// gets carol.
			string[] groups = { "DataManager", "Modeller", "Viewer" }, members = { manager, "bob", "carol" };
			for (int i = 0; i < 3; ++i) {
				var group = db.Children.Add("cn=" + groups[i], "group");
				group.Properties["member"].Add(UserDn(members[i]));
				group.CommitChanges();
			}
		}

		// edits a property in the grid as a user would
		void Edit(string name, object value)
		{
			var grid = Field<PropertyGrid>("dbProps");
			// The walk climbs from the selected row to the root so that the search covers every
			// category.
			GridItem root = grid.SelectedGridItem;
			while (root.Parent != null) root = root.Parent;
			// First throws InvalidOperationException when no row has that property name.
			var item = GridItems(root).First(i => i.PropertyDescriptor != null && i.PropertyDescriptor.Name == name);
			object old = item.Value;
			// Setting the value through the descriptor does not raise PropertyValueChanged, so the
			// handler is invoked by hand with the old value, as the grid would do it.
			item.PropertyDescriptor.SetValue(grid.SelectedObject, value);
			Invoke("dbProps_PropertyValueChanged", grid, new PropertyValueChangedEventArgs(item, old));
		}

		/// <summary>
		/// Depth first: the item comes before its descendants.
		/// </summary>
		static IEnumerable<GridItem> GridItems(GridItem item) { return new[] { item }.Concat(item.GridItems.Cast<GridItem>().SelectMany(GridItems)); }

		// drags users from one list onto another, as lv_ItemDrag hands them on
		DragDropEffects Drag(string from, string to, params string[] names)
		{
			var data = new DataObject(Tuple.Create(Field<ListView>(from), names.ToList()));
			// No keys are held, the point is 0,0, and Move is both allowed and proposed.
			var args = new DragEventArgs(data, 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move);
			Invoke("lv_DragEnter", Field<ListView>(to), args);
			// A drop is made only if DragEnter accepted it, as Windows would do, and the returned
			// effect lets tests assert a refusal.
			if (args.Effect != DragDropEffects.None) Invoke("lv_DragDrop", Field<ListView>(to), args);
			return args.Effect;
		}

		// answers the message box that the action shows; returns its caption
		string Answer(DialogResult result, Action action)
		{
			string caption = null;
			using (var timer = new Timer { Interval = 50 }) {
				// The timer fires on the UI thread while the modal box pumps messages; any open
				// form besides the main one is taken as the box, and setting its DialogResult
				// closes it.
				timer.Tick += (s, e) => {
					var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form);
					if (box == null) return;
					timer.Stop();
					caption = box.Text;
					box.DialogResult = result;
				};
				timer.Start();
				// Runs synchronously, and if no box ever appears the caption stays null.
				action();
			}
			return caption;
		}

		void Login(string server = Server, string pass = Pass)
		{
			Field<TextBox>("txtServer").Text = server;
			Field<TextBox>("txtUser").Text = User;
			Field<TextBox>("txtPass").Text = pass;
			Field<Button>("btnLogin").PerformClick();
		}

		[Fact]
		public void StartsOnLoginPaneWithToolbarImages()
		{
			Assert.True(Field<Control>("loginPane").Visible);
			Assert.False(Field<Control>("mainPane").Visible);
			foreach (var tb in new[] { "tbAdd", "tbDel", "tbSave", "tbCancel", "tbRefresh" })
				Assert.NotNull(Field<ToolStripItem>(tb).Image);
		}

		[Fact]
		public void LoginWithAnEmptyFieldAsksForAllFields()
		{
			// Each optional argument is a valid credential, so a test overrides one of them to
			// cause a single failure.
			Login(server: "");
			Assert.Equal("Please make sure all fields have a valid value", Field<Label>("loginMsg").Text);
			Assert.True(Field<Control>("loginPane").Visible);
		}

		[Fact]
		public void LoginWithAWrongPasswordShowsTheServersMessage()
		{
			Login(pass: "wrong");
			// The server's bind error text, which contains AcceptSecurityContext, is expected to
			// show on loginMsg.
			Assert.Contains("AcceptSecurityContext", Field<Label>("loginMsg").Text);
			Assert.True(Field<Control>("loginPane").Visible);
		}

		[Fact]
		public void LoginCreatesTheContextWhenMissing()
		{
			// The OU is removed so that login has to recreate it; NativeObject throws if it is
			// still missing.
			Entry(Context).DeleteTree();
			Login();
			Assert.True(Field<Control>("mainPane").Visible);
			Assert.NotNull(Entry(Context).NativeObject);
			Assert.Empty(Field<ListBox>("lbDBs").Items);
		}

		[Fact]
		public void LoginLoadsTheUsersAndEntriesAndSelectsTheFirst()
		{
			Seed("Sales");
			Entry(Context).Children.Add("cn=Dave", "contact").CommitChanges(); // a person with no account name
			Login();
			var dbs = Field<ListBox>("lbDBs");
			Assert.Equal(0, dbs.SelectedIndex);
			Assert.Equal("Sales", Prop(dbs.Items.Cast<object>().Single(), "Cn"));
			// Subset takes the superset first: the four names must all be listed, while other
			// accounts may be listed too.
			Assert.Subset(new HashSet<string>(Names(Field<ListView>("lbUsers"))), new HashSet<string> { "Administrator", "alice", "bob", "carol" });
		}

		[Fact]
		public void SelectingAnEntryShowsItsPropertiesAndMembers()
		{
			Seed("Sales");
			Seed("Stock", manager: "carol");
			Login();
			var dbs = Field<ListBox>("lbDBs");
			dbs.SelectedItem = dbs.Items.Cast<object>().Single(db => (string)Prop(db, "Cn") == "Stock");
			Assert.Equal(new object[] { "ORACLE", "Stock.db", "Stock", "scott", "tiger" },
				new[] { "DBType", "DBServer", "DBName", "DBLogin", "DBPassword" }.Select(p => Prop(CurrentDB, p)));
			Assert.Equal(new[] { "carol" }, Names(Field<ListView>("lbManager")));
			Assert.Equal(new[] { "bob" }, Names(Field<ListView>("lbModeller")));
			Assert.Equal(new[] { "carol" }, Names(Field<ListView>("lbViewer")));
		}

		[Fact]
		public void AddCreatesTheEntryInTheDirectoryOnSave()
		{
			Login();
			// This item is expected to add "New DB 0" with the type MSSQL.
			Click("toolStripMenuItem1");
			Edit("DBServer", "sqlhost");
			Edit("DBName", "hr");
			Edit("DBLogin", "sa");
			Edit("DBPassword", "pw");
			Drag("lbUsers", "lbViewer", "bob");
			Click("tbSave");
			Assert.False(Field<ToolStripItem>("tbSave").Enabled);
			Assert.Equal("MSSQL", Entry("CN=scpDBInfo,CN=New DB 0," + Context).Properties["serviceClassName"].Value);
			Assert.Empty(Members("DataManager", "New DB 0"));
			Assert.Empty(Members("Modeller", "New DB 0"));
			// The only member saved is bob in Viewer; the other two groups stay empty.
			Assert.Equal(new[] { UserDn("bob") }, Members("Viewer", "New DB 0"));
		}

		[Fact]
		public void EditsReachTheScpWithTheBlowfishPasswordAndRenameTheContainer()
		{
			Seed("Sales");
			Login();
			Edit("Description", "payroll");
			Edit("DBServer", "db2");
			Edit("DBName", "pay");
			Edit("DBLogin", "sys");
			Edit("DBPassword", "s3cret");
			// The rename comes last, so the scp writes and the rename happen in one save, and the
			// scp is then read under the new name.
			Edit("Cn", "Payroll");
			Click("tbSave");
			var scp = Entry("CN=scpDBInfo,CN=Payroll," + Context);
			Assert.Equal("payroll", scp.Properties["adminDescription"].Value);
			Assert.Equal("db2", scp.Properties["serviceDNSName"].Value);
			var sbi = scp.Properties["serviceBindingInformation"].Cast<string>().ToArray();
			Assert.Contains("DATABASE=pay", sbi);
			Assert.Contains("USER NAME=sys", sbi);
			Assert.DoesNotContain("s3cret", sbi.Single(s => s.StartsWith("PASSWORD=")));
			Drag("lbUsers", "lbModeller", "carol");
			Click("tbSave");
			// Modeller now holds bob from Seed plus carol.
			Assert.Equal(2, Members("Modeller", "Payroll").Length);
			Click("tbRefresh");
			Assert.Equal("s3cret", Prop(CurrentDB, "DBPassword"));
		}

		[Fact]
		public void DraggingUsersGrantsAndRevokesOnSave()
		{
			Seed("Sales");
			Login();
			// A drop onto the same list is refused, and so is a drop onto a group that already
			// holds the user, since carol is already in Viewer.
			Assert.Equal(DragDropEffects.None, Drag("lbManager", "lbManager", "alice"));
			Assert.Equal(DragDropEffects.None, Drag("lbUsers", "lbViewer", "carol"));
			Drag("lbUsers", "lbManager", "carol");
			Drag("lbModeller", "lbUsers", "bob");
			Drag("lbManager", "lbViewer", "alice");
			Click("tbSave");
			Assert.Equal(new[] { UserDn("carol") }, Members("DataManager", "Sales"));
			Assert.Empty(Members("Modeller", "Sales"));
			// Traced: carol replaces alice in DataManager, Modeller loses bob and is left empty,
			// and alice joins carol in Viewer.
			Assert.Equal(new[] { UserDn("alice"), UserDn("carol") }, Members("Viewer", "Sales").OrderBy(m => m));
		}

		[Fact]
		public void SaveRequiresTheDBFieldsAndAUserInAGroup()
		{
			Seed("Sales");
			Login();
			Edit("DBName", "");
			// The empty DBName is expected to block the save with this box.
			Assert.Equal("DB Access Info", Answer(DialogResult.OK, () => Click("tbSave")));
			Edit("DBName", "Sales2");
			Drag("lbManager", "lbUsers", "alice");
			Drag("lbModeller", "lbUsers", "bob");
			Drag("lbViewer", "lbUsers", "carol");
			// All three groups are now empty, which gives the second box; neither save reaches the
			// directory, so the seeded DATABASE and alice remain.
			Assert.Equal("DB Access Groups", Answer(DialogResult.OK, () => Click("tbSave")));
			Assert.Contains("DATABASE=Sales", Entry("CN=scpDBInfo,CN=Sales," + Context).Properties["serviceBindingInformation"].Cast<string>());
			Assert.Equal(new[] { UserDn("alice") }, Members("DataManager", "Sales"));
		}

		[Fact]
		public void CancelDropsANewEntryAndReloadsAnEditedOne()
		{
			Seed("Sales");
			Login();
			var dbs = Field<ListBox>("lbDBs");
			// This item also adds an entry, so the list grows to two.
			Click("toolStripMenuItem2");
			Assert.Equal(2, dbs.Items.Count);
			Click("tbCancel");
			Assert.Single(dbs.Items);
			Edit("DBServer", "elsewhere");
			Edit("Cn", "Renamed");
			// Cancel is expected to throw away both the rename and the edited server and reload
			// the saved values.
			Click("tbCancel");
			Assert.Equal("Sales.db", Prop(CurrentDB, "DBServer"));
			Assert.Equal("Sales", Prop(CurrentDB, "Cn"));
		}

		[Fact]
		public void DeleteRemovesTheEntryAndAllItHoldsOnceConfirmed()
		{
			Seed("Sales");
			Login();
			var dbs = Field<ListBox>("lbDBs");
			Answer(DialogResult.Cancel, () => Click("tbDel"));
			Assert.Single(dbs.Items);
			Assert.Equal("Confirm Deletion", Answer(DialogResult.OK, () => Click("tbDel")));
			Assert.Empty(dbs.Items);
			Assert.Throws<DirectoryServicesCOMException>(() => Entry("CN=Sales," + Context).NativeObject);
			Assert.Equal(0, Field<ListView>("lbManager").VirtualListSize);
			// Once no entry is left, Delete shows no box at all, so the caption is null.
			Assert.Null(Answer(DialogResult.OK, () => Click("tbDel")));
		}

		[Fact]
		public void RefreshReloadsFromTheServer()
		{
			Seed("Sales");
			Login();
			// This entry is written after login, so only the refresh can bring it into the list.
			Seed("Stock");
			Click("tbRefresh");
			Assert.Equal(2, Field<ListBox>("lbDBs").Items.Count);
		}

		[Fact]
		public void ClosingWithUnsavedChangesAsks()
		{
			Login();
			Click("toolStripMenuItem3");
			// toolStripMenuItem3 leaves an unsaved change, so closing asks first, and answering
			// Cancel keeps the form open.
			Assert.Equal("Confirm Exit", Answer(DialogResult.Cancel, form.Close));
			Assert.True(form.Visible);
		}
	}
}
