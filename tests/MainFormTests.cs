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
		const string Domain = "DC=telvitra,DC=test", Context = "OU=Telvitra-Context," + Domain;
		const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
		readonly MainForm form = new MainForm();

		public MainFormTests()
		{
			try { Entry(Context).DeleteTree(); } catch (DirectoryServicesCOMException) { }
			form.Show();
		}

		public void Dispose() { form.Dispose(); }

		T Field<T>(string name) { return (T)typeof(MainForm).GetField(name, Private).GetValue(form); }

		static DirectoryEntry Entry(string dn) { return new DirectoryEntry("LDAP://" + Server + "/" + dn, User, Pass); }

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
			Login(server: "");
			Assert.Equal("Please make sure all fields have a valid value", Field<Label>("loginMsg").Text);
			Assert.True(Field<Control>("loginPane").Visible);
		}
	}
}
