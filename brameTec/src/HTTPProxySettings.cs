using System;
using System.Drawing;
using System.Windows.Forms;

namespace brameTec
{
	/// <summary>
	/// The HTTP proxy's settings: the shared proxy, IP and routing pages, and the cache page.
	/// </summary>
	public class HTTPProxySettings : HTTPIntermediarySettings
	{
		/// <param name="pProxy">The proxy whose settings are shown and written</param>
		/// <param name="pPage">The page shown first: 0 proxy, 1 IP, 2 routing, 3 cache</param>
		public HTTPProxySettings(HTTPIntermediaryProxy pProxy, int pPage) : base(pProxy, "Proxy")
		{
			AddCachePage();

			ShowPage(pPage);
		}
	}

	/// <summary>
	/// What the dialogs of the HTTP intermediaries (proxy and gateway) share beyond the computer's
	/// pages: the "Configure Cache" page, with the cache switch and the cached rows.
	/// </summary>
	public class HTTPIntermediarySettings : ComputerSettings
	{
		private HTTPIntermediary oHTTPIntermediary;
		private System.Windows.Forms.TabPage tabCache;
		private System.Windows.Forms.CheckBox chkEnableCache;
		private System.Windows.Forms.ListView lvwCache;
		private System.Windows.Forms.TextBox txtCacheType;
		private System.Windows.Forms.TextBox txtCacheData;
		private System.Windows.Forms.TextBox txtCacheDateTime;

		/// <param name="pHTTPIntermediary">The intermediary whose settings are shown and written</param>
		/// <param name="pKind">"Proxy" or "Gateway": the first page's title</param>
		protected HTTPIntermediarySettings(HTTPIntermediary pHTTPIntermediary, string pKind) : base(pHTTPIntermediary, pKind, false)
		{
			oHTTPIntermediary = pHTTPIntermediary;
		}

		/// <summary>
		/// Adds the cache page after the pages already there.
		/// </summary>
		protected void AddCachePage()
		{
			// Configure Cache
			this.tabCache = AddPage("Configure Cache");
			this.chkEnableCache = (CheckBox)AddField(tabCache, "", new CheckBox());
			this.chkEnableCache.Name = "chkEnableCache";
			this.chkEnableCache.Text = "Enable cache";
			this.chkEnableCache.Checked = oHTTPIntermediary.EnableCache;
			this.lvwCache = AddList(tabCache, 120, "Type", "Data", "Date and time");
			this.lvwCache.Name = "lvwCache";
			this.lvwCache.SelectedIndexChanged += new EventHandler(lvwCache_SelectedIndexChanged);
			this.txtCacheType = (TextBox)AddField(tabCache, "Type:", new TextBox());
			this.txtCacheType.Name = "txtCacheType";
			this.txtCacheData = (TextBox)AddField(tabCache, "Data (address):", new TextBox());
			this.txtCacheData.Name = "txtCacheData";
			this.txtCacheDateTime = (TextBox)AddField(tabCache, "Date and time:", new TextBox());
			this.txtCacheDateTime.Name = "txtCacheDateTime";
			this.txtCacheDateTime.Text = DateTime.Now.ToString();
			AddRowButtons(tabCache, new EventHandler(btnAddCache_Click), new EventHandler(btnModifyCache_Click), new EventHandler(btnRemoveCache_Click));
			ShowCache();
		}

		private void ShowCache()
		{
			lvwCache.Items.Clear();
			for (int i = 0; i < Global.MAX_CACHE_ENTRIES; i++)
				if (oHTTPIntermediary.GetCacheTableType(i) != "")
					AddRow(lvwCache, i, oHTTPIntermediary.GetCacheTableType(i), oHTTPIntermediary.GetCacheTableData(i), oHTTPIntermediary.GetCacheTableDateTime(i));
		}

		private void lvwCache_SelectedIndexChanged(object sender, EventArgs e)
		{
			int entry = SelectedRow(lvwCache);
			if (entry != -1)
			{
				txtCacheType.Text = oHTTPIntermediary.GetCacheTableType(entry);
				txtCacheData.Text = oHTTPIntermediary.GetCacheTableData(entry);
				txtCacheDateTime.Text = oHTTPIntermediary.GetCacheTableDateTime(entry);
			}
		}

		/// <summary>
		/// An empty type would mark the row free.
		/// </summary>
		private bool IsValidCacheEntry()
		{
			if (txtCacheType.Text == "" || txtCacheData.Text == "")
				return Refuse("Please enter the cached entry's type and data.");
			return true;
		}

		private void btnAddCache_Click(object sender, EventArgs e)
		{
			if (IsValidCacheEntry())
			{
				oHTTPIntermediary.AddCacheTableEntry(txtCacheType.Text, txtCacheData.Text, txtCacheDateTime.Text);
				ShowCache();
			}
		}

		private void btnModifyCache_Click(object sender, EventArgs e)
		{
			int entry = SelectedRow(lvwCache);
			if (entry != -1 && IsValidCacheEntry())
			{
				oHTTPIntermediary.ModifyCacheTableEntry(entry, txtCacheType.Text, txtCacheData.Text, txtCacheDateTime.Text);
				ShowCache();
			}
		}

		private void btnRemoveCache_Click(object sender, EventArgs e)
		{
			int entry = SelectedRow(lvwCache);
			if (entry != -1)
			{
				oHTTPIntermediary.DeleteCacheTableEntry(entry);
				ShowCache();
			}
		}

		/// <summary>
		/// Writes the cache switch after the computer's pages.
		/// </summary>
		protected override bool SaveSettings()
		{
			if (!base.SaveSettings())
				return false;
			oHTTPIntermediary.EnableCache = chkEnableCache.Checked;
			return true;
		}
	}
}
