/*
 * Two MetroFramework dialogs. The template explorer builds a TemplateServer from the internal and
 * external protocols it is given. On Load it fetches the manufacturer and template lists, fills a
 * combo box and a grid, and hides grid rows by manufacturer and model text. It then downloads the
 * selected template, either into the temp folder (Save, which sets FilePath and closes with OK) or
 * to a path the user picks (Export, which stays open). The auto-enumeration dialog takes a start
 * value and an increment, checks them against the definition's ObjectCount and MaxValue, and
 * exposes them through AutoEnumResult. Both dialogs set tab order on Load and route Escape to
 * their cancel handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuameTix.JalvirixUtils;

namespace QuameTix {
  #region Usings
  using Common;

  #endregion

  public class frmTemplateExplorer : MetroFramework.Forms.MetroForm {

    #region Public properties
    /// <summary>
    /// Set only by a successful Save, to the temp folder plus "\temp.tmplt"; it stays unset after
    /// Cancel, Escape or a failed load.
    /// </summary>
    public string FilePath { get; set; }
    #endregion Public properties

    #region Private members

    private Internal_Protocol _intProtocol;
    private External_Protocol _extProtocol;
    private TemplateServer _tempServer;
    /// <summary>
    /// Filled in Load. The combo box starts with one item from the resources, so combo index k maps
    /// to entry k-1 of this list.
    /// </summary>
    private List<ManufacturerResult> _allManufctList;
    private List<TemplateResult> _allTemplatesList;
    #endregion

    #region Designer members
    protected internal IContainer components;
    private TransparentPanel p_templates;
    private MetroFramework.Controls.MetroButton b_cancel;
    private MetroFramework.Controls.MetroButton b_save;
    protected internal DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
    protected internal MetroFramework.Components.MetroToolTip tt_mbmTemplates;
    protected internal DataGridView dgv_templates;
    private MetroFramework.Controls.MetroLabel l_exploreTemplate;
    private MetroFramework.Controls.MetroLabel metroLabel1;
    public ComboBoxEx cb_manufacturers;
    private MetroFramework.Controls.MetroTextBox tb_modelName;
    protected internal DataGridViewTextBoxColumn Column1;
    protected internal DataGridViewTextBoxColumn Column2;
    protected internal DataGridViewTextBoxColumn Column3;
    protected internal MetroFramework.Controls.MetroButton b_exportToFile;
    #endregion

    #region Constructor
    public frmTemplateExplorer(Internal_Protocol intProtocol, External_Protocol extProtocol) {
      this.Owner = Program.GetMainForm();
      _intProtocol = intProtocol;
      _extProtocol = extProtocol;
      // The server is only created here; nothing is fetched until the Load handler runs.
      _tempServer = new TemplateServer(_intProtocol, _extProtocol);

      InitializeComponent();

      //Analytics
      JalvirixAnalytics.TrackScreen(Name);
    }
    #endregion

    #region Private methods
    private void SetCustomTooltips() {
      tt_mbmTemplates.SetToolTip(b_save, Properties.Resources.tooltip_tmplt_b_save);
      tt_mbmTemplates.SetToolTip(b_cancel, Properties.Resources.tooltip_b_cancel);
      tt_mbmTemplates.SetToolTip(b_exportToFile, Properties.Resources.tooltip_tmplt_b_exportToFile);
    }

    private void frmTemplateExplorer_Load(object sender, EventArgs e) {
      //Initialize the control tabs order
      TabOrderManager tomExport = new TabOrderManager(this);
      tomExport.SetTabOrder();

      //Set tooltips
      SetCustomTooltips();

      //Set the DataGrid selected row color
      dgv_templates.RowsDefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
      dgv_templates.DefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;

      //Initialize members
      _allManufctList = new List<ManufacturerResult>();
      _allTemplatesList = new List<TemplateResult>();

      //Get the manufacturers and templates lists
      ServerError getManufacturersRes;
      // Both lists are fetched before either result is checked, so a failure in one still costs
      // the second request.
      _allManufctList = _tempServer.GetManufacturersList(out getManufacturersRes);
      ServerError getTemplatesRes;
      _allTemplatesList = _tempServer.GetTemplatesList(out getTemplatesRes);

      // The message depends only on the templates result. If only the manufacturers call fails,
      // getTemplatesRes is NO_ERROR and the final else shows the connection message. A not-found
      // result with a protocol other than MBM or MBUS leaves msg empty: no box is shown, but the
      // form still closes.
      if ((getManufacturersRes != ServerError.NO_ERROR) || (getTemplatesRes != ServerError.NO_ERROR)) {
        string msg = "";
        if (getTemplatesRes == ServerError.ERROR_CONNECTING) {
          msg = Properties.Resources.mbmTemplatesServer_errorConn;
        }
        else if (getTemplatesRes == ServerError.ERROR_NOTFOUND) {
          switch (_extProtocol) {
            case External_Protocol.MBM: msg = Properties.Resources.mbmTemplatesServer_notFound; break;
            case External_Protocol.MBUS: msg = Properties.Resources.mbusTemplatesServer_notFound; break;
          }
        }
        else {
          msg = Properties.Resources.mbmTemplatesServer_errorConn;
        }

        if (!string.IsNullOrEmpty(msg)) {
          MetroFramework.MetroMessageBox.Show(Application.OpenForms[0], msg, "",
                                              MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        // Closing from inside Load ends the dialog before it is used, and callers see Cancel.
        this.DialogResult = DialogResult.Cancel;
        Close();
        return;
      }

      //Fill templates
      foreach (ManufacturerResult man in _allManufctList) {
        cb_manufacturers.Items.Add(man.name);
      }
      PopulateTemplates(_allTemplatesList);

      //Ensures the first item will be selected instead of the "empty placeholder"
      cb_manufacturers.SelectedIndex = 0;

    }

    /// <summary>
    /// Clears and rebuilds the grid, so every new row starts visible and any earlier filter is lost
    /// until ApplyFilter runs again.
    /// </summary>
    private void PopulateTemplates(List<TemplateResult> templList) {
      dgv_templates.Rows.Clear();
      foreach (TemplateResult t in templList) {
        dgv_templates.Rows.Add(CreateTemplateRow(t));
      }
    }

    /// <summary>
    /// The three cells follow Column1 to Column3. For example, model name "X" with version "2"
    /// shows as "X-2" in the second column. Tag keeps the whole TemplateResult for Save, Export and
    /// the filter.
    /// </summary>
    private DataGridViewRow CreateTemplateRow(TemplateResult tmpItem) {
      return new DataGridViewRow {
        Tag = tmpItem,
        Cells = { new DataGridViewTextBoxCell { Value = tmpItem.manufacturer.name },
                  new DataGridViewTextBoxCell { Value = tmpItem.model.name + "-" + tmpItem.model.version },
                  new DataGridViewTextBoxCell { Value = tmpItem.version }}};
    }

    private void b_cancel_Click(object sender, System.EventArgs e) {
      this.DialogResult = DialogResult.Cancel;
      this.Close();
    }
    
    private void frmTemplateExplorer_KeyDown(object sender, KeyEventArgs e) {
      if (e.KeyCode == Keys.Escape && e.Modifiers == Keys.None) {
        // KeyPreview is set in the designer, so the form sees Escape before the focused control.
        // The cancel handler ignores its null arguments.
        b_cancel_Click(null, null);
      }
    }

    private void b_save_Click(object sender, EventArgs e) {

      // Filtering hides rows without clearing the selection, so the Visible check keeps a
      // filtered-out template from being saved. With no usable selection the click does nothing.
      if (dgv_templates.SelectedRows.Count > 0 && dgv_templates.SelectedRows[0].Visible) {

        //Save the template file
        string path = System.IO.Path.Combine(System.IO.Path.GetTempPath());
        // Each row carries its template in Tag, so sorting the grid keeps the choice.
        if (!SaveTemplateFile((TemplateResult)dgv_templates.SelectedRows[0].Tag, ref path)) {
          // The download failed or was cancelled, so the form stays open and FilePath is left as
          // it was.
          return;
        }
        // path now holds the temp folder plus "\temp.tmplt", appended by SaveTemplateFile through
        // ref.
        FilePath = path;

        this.DialogResult = DialogResult.OK;
        this.Close();
      }
    }

    private void cb_manufacturers_SelectedIndexChanged(object sender, EventArgs e) {
      // Subtracting one turns the placeholder (index 0) into -1, meaning any manufacturer, and
      // item k into list entry k-1.
      ApplyFilter(cb_manufacturers.SelectedIndex - 1, tb_modelName.Text);
    }

    /// <summary>
    /// A row is visible when its manufacturer matches (or -1 is given) and the text occurs,
    /// ignoring case through ToUpper, in the model name or version. For example, "ab" matches the
    /// name "XAB1". Empty text matches every model, because Contains("") is true.
    /// </summary>
    private void ApplyFilter(int manufacturerIndex, string modelString) {

      int actualManufId;
      //Check if the 'ANY' option is selected
      if (manufacturerIndex == -1) {
        actualManufId = -1;
      }
      else {
        actualManufId = _allManufctList[manufacturerIndex].id;
      }

      // Rows are hidden rather than removed; each row's template is taken from its Tag, so a
      // sorted grid is filtered right.
      foreach (DataGridViewRow row in dgv_templates.Rows) {
        TemplateResult template = (TemplateResult)row.Tag;
        if (actualManufId == -1 || template.manufacturer.id == actualManufId) {
          if (template.model.name.ToUpper().Contains(modelString.ToUpper()) ||
              template.model.version.ToUpper().Contains(modelString.ToUpper())) {
            row.Visible = true;
          }
          else {
            row.Visible = false;
          }
        }
        else {
          row.Visible = false;
        }
      }
    }
    #endregion

    private void tb_modelName_TextChanged(object sender, EventArgs e) {
        ApplyFilter(cb_manufacturers.SelectedIndex - 1, tb_modelName.Text);
    }

    /// <summary>
    /// An empty path makes SaveTemplateFile open a save dialog. The result is ignored, so the
    /// explorer stays open either way.
    /// </summary>
    private void b_exportToFile_Click(object sender, EventArgs e) {

      if (dgv_templates.SelectedRows.Count > 0 && dgv_templates.SelectedRows[0].Visible) {
        string path = "";
        SaveTemplateFile((TemplateResult)dgv_templates.SelectedRows[0].Tag, ref path);
      }

    }

    /// <summary>
    /// A non-empty outputPath is treated as a folder, and "\temp.tmplt" is appended to it. An empty
    /// one makes the user pick a file. Returns true only when the download dialog ends with OK. The
    /// caller's variable is updated through ref even when the download fails.
    /// </summary>
    private bool SaveTemplateFile(TemplateResult template, ref string outputPath) {

      //Check the output file path
      if (outputPath != "") {
        outputPath = outputPath + "\\temp.tmplt";
      }
      else {
        //Let the user choose the file path
        outputPath = "";

        string filter = "";
        // The file filter depends on the pair of protocols. A pair not listed here, such as MBM
        // with MBS, leaves the filter empty.
        switch (_extProtocol) {
          case External_Protocol.MBM:
            switch (_intProtocol) {
              case Internal_Protocol.BACNET: 
                filter = FileUtils.GetFilter(FileUtils.EDialogFilter.BacMbmTemplate);
                break;
              case Internal_Protocol.KNX:
                filter = FileUtils.GetFilter(FileUtils.EDialogFilter.MbsKnxTemplate);
                break;
            }
            break;
          case External_Protocol.MBUS:
            switch (_intProtocol) {
              case Internal_Protocol.BACNET:
                filter = FileUtils.GetFilter(FileUtils.EDialogFilter.BacMbusTemplate);
                break;
              case Internal_Protocol.KNX:
                filter = FileUtils.GetFilter(FileUtils.EDialogFilter.KnxMbusTemplate);
                break;
              case Internal_Protocol.MBS:
                filter = FileUtils.GetFilter(FileUtils.EDialogFilter.MbsMbusTemplate);
                break;
            }
            break;
        }

        // The dialog title reads "Manufacturer - Model".
        string title = string.Format("{0} - {1}", template.manufacturer.name, template.model.name);
        string saveFile = FileUtils.SaveFileDialog("", filter, "Save file", title, true);
        if (!string.IsNullOrEmpty(saveFile)) {
          outputPath = saveFile;
        }
        else {
          // The user cancelled the file dialog, so no download is attempted.
          return false;
        }
      }

      //Download the template file
      frmDownloadUpdateDlg updateWindow = new frmDownloadUpdateDlg(template.file, false, outputPath);
      try {
        updateWindow.ShowDialog();

        if (updateWindow.DialogResult == DialogResult.OK) {
          return true;
        }
        else {
          return false;
        }
      }
      catch (System.Reflection.TargetInvocationException) {
        // A TargetInvocationException raised while the dialog runs counts as a failed download.
        // Other exceptions reach the caller.
        return false;
      }
    }

    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds and localizes the controls and wires every event handler. The combo box gets one
    /// resource item, the placeholder that the index-minus-one mapping depends on.
    /// </summary>
    private void InitializeComponent() {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(frmTemplateExplorer));
      DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
      this.tt_mbmTemplates = new MetroFramework.Components.MetroToolTip();
      this.p_templates = new TransparentPanel();
      this.b_exportToFile = new MetroFramework.Controls.MetroButton();
      this.tb_modelName = new MetroFramework.Controls.MetroTextBox();
      this.metroLabel1 = new MetroFramework.Controls.MetroLabel();
      this.cb_manufacturers = new ComboBoxEx();
      this.l_exploreTemplate = new MetroFramework.Controls.MetroLabel();
      this.dgv_templates = new DataGridView();
      this.Column1 = new DataGridViewTextBoxColumn();
      this.Column2 = new DataGridViewTextBoxColumn();
      this.Column3 = new DataGridViewTextBoxColumn();
      this.b_cancel = new MetroFramework.Controls.MetroButton();
      this.b_save = new MetroFramework.Controls.MetroButton();
      this.dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
      this.p_templates.SuspendLayout();
      ((ISupportInitialize)(this.dgv_templates)).BeginInit();
      this.SuspendLayout();
      // 
      // tt_mbmTemplates
      // 
      this.tt_mbmTemplates.StyleManager = null;
      // 
      // p_templates
      // 
      resources.ApplyResources(this.p_templates, "p_templates");
      this.p_templates.Controls.Add(this.b_exportToFile);
      this.p_templates.Controls.Add(this.tb_modelName);
      this.p_templates.Controls.Add(this.metroLabel1);
      this.p_templates.Controls.Add(this.cb_manufacturers);
      this.p_templates.Controls.Add(this.l_exploreTemplate);
      this.p_templates.Controls.Add(this.dgv_templates);
      this.p_templates.Controls.Add(this.b_cancel);
      this.p_templates.Controls.Add(this.b_save);
      this.p_templates.Name = "p_templates";
      // 
      // b_exportToFile
      // 
      resources.ApplyResources(this.b_exportToFile, "b_exportToFile");
      this.b_exportToFile.Name = "b_exportToFile";
      this.b_exportToFile.UseSelectable = true;
      this.b_exportToFile.Click += new EventHandler(this.b_exportToFile_Click);
      // 
      // tb_modelName
      // 
      this.tb_modelName.CustomButton.Image = (Image)resources.GetObject("resource.Image");
      this.tb_modelName.CustomButton.ImeMode = (ImeMode)resources.GetObject("resource.ImeMode");
      this.tb_modelName.CustomButton.Location = (Point)resources.GetObject("resource.Location");
      this.tb_modelName.CustomButton.Name = "";
      this.tb_modelName.CustomButton.Size = (Size)resources.GetObject("resource.Size");
      this.tb_modelName.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
      this.tb_modelName.CustomButton.TabIndex = (int)resources.GetObject("resource.TabIndex");
      this.tb_modelName.CustomButton.UseSelectable = true;
      this.tb_modelName.CustomButton.Visible = (bool)resources.GetObject("resource.Visible");
      this.tb_modelName.ForeColor = Color.DimGray;
      this.tb_modelName.Lines = new string[0];
      resources.ApplyResources(this.tb_modelName, "tb_modelName");
      this.tb_modelName.MaxLength = 32767;
      this.tb_modelName.Name = "tb_modelName";
      this.tb_modelName.PasswordChar = '\0';
      this.tb_modelName.ScrollBars = ScrollBars.None;
      this.tb_modelName.SelectedText = "";
      this.tb_modelName.SelectionLength = 0;
      this.tb_modelName.SelectionStart = 0;
      this.tb_modelName.ShortcutsEnabled = true;
      this.tb_modelName.Style = MetroFramework.MetroColorStyle.Teal;
      this.tb_modelName.UseSelectable = true;
      this.tb_modelName.WaterMarkColor = Color.FromArgb(109, 109, 109);
      this.tb_modelName.WaterMarkFont = new Font("Segoe UI", 12F, FontStyle.Italic, GraphicsUnit.Pixel);
      this.tb_modelName.TextChanged += new EventHandler(this.tb_modelName_TextChanged);
      // 
      // metroLabel1
      // 
      resources.ApplyResources(this.metroLabel1, "metroLabel1");
      this.metroLabel1.FontSize = MetroFramework.MetroLabelSize.Medium;
      this.metroLabel1.FontWeight = MetroFramework.MetroLabelWeight.Light;
      this.metroLabel1.ForeColor = Color.Black;
      this.metroLabel1.Name = "metroLabel1";
      // 
      // cb_manufacturers
      // 
      this.cb_manufacturers.DrawMode = DrawMode.OwnerDrawFixed;
      this.cb_manufacturers.DropDownStyle = ComboBoxStyle.DropDownList;
      resources.ApplyResources(this.cb_manufacturers, "cb_manufacturers");
      this.cb_manufacturers.FormattingEnabled = true;
      this.cb_manufacturers.Items.AddRange(new object[] {
            resources.GetString("cb_manufacturers.Items")});
      this.cb_manufacturers.Name = "cb_manufacturers";
      this.cb_manufacturers.SelectedIndexChanged += new EventHandler(this.cb_manufacturers_SelectedIndexChanged);
      // 
      // l_exploreTemplate
      // 
      resources.ApplyResources(this.l_exploreTemplate, "l_exploreTemplate");
      this.l_exploreTemplate.FontSize = MetroFramework.MetroLabelSize.Medium;
      this.l_exploreTemplate.FontWeight = MetroFramework.MetroLabelWeight.Light;
      this.l_exploreTemplate.ForeColor = Color.Black;
      this.l_exploreTemplate.Name = "l_exploreTemplate";
      // 
      // dgv_templates
      // 
      this.dgv_templates.AllowUserToAddRows = false;
      this.dgv_templates.AllowUserToDeleteRows = false;
      this.dgv_templates.AllowUserToResizeRows = false;
      resources.ApplyResources(this.dgv_templates, "dgv_templates");
      this.dgv_templates.BackgroundColor = Color.White;
      this.dgv_templates.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.dgv_templates.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
      this.dgv_templates.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
      dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle1.BackColor = SystemColors.Control;
      dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 8.25F);
      dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
      dataGridViewCellStyle1.SelectionBackColor = SystemColors.ControlLight;
      dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
      dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
      this.dgv_templates.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
      this.dgv_templates.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
      this.dgv_templates.Columns.AddRange(new DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3});
      this.dgv_templates.EditMode = DataGridViewEditMode.EditOnEnter;
      this.dgv_templates.EnableHeadersVisualStyles = false;
      this.dgv_templates.GridColor = SystemColors.ControlLight;
      this.dgv_templates.MultiSelect = false;
      this.dgv_templates.Name = "dgv_templates";
      this.dgv_templates.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
      dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle2.BackColor = Color.White;
      dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 8.25F);
      dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
      dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
      dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
      dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
      this.dgv_templates.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
      this.dgv_templates.RowHeadersVisible = false;
      this.dgv_templates.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
      this.dgv_templates.RowTemplate.Height = 25;
      this.dgv_templates.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
      // 
      // Column1
      // 
      resources.ApplyResources(this.Column1, "Column1");
      this.Column1.Name = "Column1";
      this.Column1.ReadOnly = true;
      // 
      // Column2
      // 
      resources.ApplyResources(this.Column2, "Column2");
      this.Column2.Name = "Column2";
      this.Column2.ReadOnly = true;
      // 
      // Column3
      // 
      resources.ApplyResources(this.Column3, "Column3");
      this.Column3.Name = "Column3";
      this.Column3.ReadOnly = true;
      // 
      // b_cancel
      // 
      resources.ApplyResources(this.b_cancel, "b_cancel");
      this.b_cancel.Name = "b_cancel";
      this.b_cancel.UseSelectable = true;
      this.b_cancel.Click += new EventHandler(this.b_cancel_Click);
      // 
      // b_save
      // 
      resources.ApplyResources(this.b_save, "b_save");
      this.b_save.Name = "b_save";
      this.b_save.UseSelectable = true;
      this.b_save.Click += new EventHandler(this.b_save_Click);
      // 
      // dataGridViewTextBoxColumn1
      // 
      resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
      this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
      this.dataGridViewTextBoxColumn1.ReadOnly = true;
      // 
      // frmTemplateExplorer
      // 
      this.AutoScaleMode = AutoScaleMode.None;
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this.p_templates);
      this.KeyPreview = true;
      this.MinimizeBox = false;
      this.Name = "frmTemplateExplorer";
      this.ShadowType = MetroFramework.Forms.MetroFormShadowType.AeroShadow;
      this.ShowInTaskbar = false;
      this.SizeGripStyle = SizeGripStyle.Hide;
      this.Load += new EventHandler(this.frmTemplateExplorer_Load);
      this.KeyDown += new KeyEventHandler(this.frmTemplateExplorer_KeyDown);
      this.p_templates.ResumeLayout(false);
      this.p_templates.PerformLayout();
      ((ISupportInitialize)(this.dgv_templates)).EndInit();
      this.ResumeLayout(false);
    }
  }

  /// <summary>
  /// The caller reads AutoEnumResult after the dialog closes. StartIndex and Increment are both -1
  /// when the user cancelled.
  /// </summary>
  public class frmAutoEnum : MetroFramework.Forms.MetroForm {

    #region Public properties
    public QuameTix.Common.AutoEnumStruct AutoEnumResult {
      get { return _autoEnumResult; }
    }
    #endregion Public properties

    #region Private members
    /// <summary>
    /// Input only: StartIndex sets the lowest start value allowed, and MaxValue and ObjectCount
    /// bound the range Save checks.
    /// </summary>
    private QuameTix.Common.AutoEnumStruct _autoEnumDefinition;
    private QuameTix.Common.AutoEnumStruct _autoEnumResult;
    #endregion

    #region Designer members
    protected internal IContainer components;
    protected internal Panel panel1;
    private NumericBoxEx nb_increment;
    private NumericBoxEx nb_startValue;
    private MetroFramework.Controls.MetroButton b_save;
    private MetroFramework.Controls.MetroButton b_cancel;
    private MetroFramework.Controls.MetroLabel label1;
    private MetroFramework.Controls.MetroLabel label7;
    #endregion

    public frmAutoEnum(QuameTix.Common.AutoEnumStruct autoEnumStruct) {

      this.Owner = Program.GetMainForm();

      _autoEnumDefinition = autoEnumStruct;
      _autoEnumResult = new QuameTix.Common.AutoEnumStruct();

      InitializeComponent();
      _autoEnumResult = new QuameTix.Common.AutoEnumStruct();

      //Analytics
      JalvirixAnalytics.TrackScreen(Name);
    }

    #region Private methods
    private void b_cancel_Click(object sender, System.EventArgs e) {
      // -1 in both fields is the cancel signal. This form sets no DialogResult, so the caller must
      // check these values.
      _autoEnumResult.StartIndex = -1;
      _autoEnumResult.Increment = -1;
      this.Close();
    }

    private void frmAutoEnum_KeyDown(object sender, KeyEventArgs e) {
      if (e.KeyCode == Keys.Escape && e.Modifiers == Keys.None) {
        b_cancel_Click(null, null);
      }
    }

    private void b_save_Click(object sender, EventArgs e) {

      // Rejects a range that would pass MaxValue. For example, start 10, 5 objects and increment 2
      // give 20: MaxValue 20 passes, but 19 shows the message and keeps the form open.
      if (((int) nb_startValue.Value + _autoEnumDefinition.ObjectCount * (int) nb_increment.Value) > _autoEnumDefinition.MaxValue) {
        MetroFramework.MetroMessageBox.Show(TopLevelControl, "Please, select a valid value", "",
                                            MessageBoxButtons.OK, MessageBoxIcon.Information);
        return;
      }

      //Store the result
      _autoEnumResult.StartIndex = (int) nb_startValue.Value;
      // Saved only after the check passes, so a rejected attempt leaves the earlier result
      // unchanged.
      _autoEnumResult.Increment = (int) nb_increment.Value;

      this.Close();
    }

    private void frmAutoEnum_Load(object sender, EventArgs e) {
      //Initialize the control tabs order
      TabOrderManager tomAutoEnum = new TabOrderManager(this);
      tomAutoEnum.SetTabOrder();

      //Values
      nb_startValue.Value = _autoEnumDefinition.StartIndex;
      // The definition's StartIndex becomes both the default and the lowest value allowed. Maximum
      // replaces the designer's limit with MaxValue.
      nb_startValue.Minimum = _autoEnumDefinition.StartIndex;
      nb_startValue.Maximum = _autoEnumDefinition.MaxValue;
    }
    #endregion

    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// The designer caps the increment at 255 and starts it at 1. ControlBox is off, so the dialog
    /// closes only through OK, Cancel or Escape.
    /// </summary>
    private void InitializeComponent() {
      this.panel1 = new Panel();
      this.nb_increment = new NumericBoxEx();
      this.label1 = new MetroFramework.Controls.MetroLabel();
      this.nb_startValue = new NumericBoxEx();
      this.label7 = new MetroFramework.Controls.MetroLabel();
      this.b_save = new MetroFramework.Controls.MetroButton();
      this.b_cancel = new MetroFramework.Controls.MetroButton();
      this.panel1.SuspendLayout();
      ((ISupportInitialize)(this.nb_increment)).BeginInit();
      ((ISupportInitialize)(this.nb_startValue)).BeginInit();
      this.SuspendLayout();
      // 
      // panel1
      // 
      this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.panel1.Controls.Add(this.nb_increment);
      this.panel1.Controls.Add(this.label1);
      this.panel1.Controls.Add(this.nb_startValue);
      this.panel1.Controls.Add(this.label7);
      this.panel1.Controls.Add(this.b_save);
      this.panel1.Controls.Add(this.b_cancel);
      this.panel1.Location = new Point(0, 30);
      this.panel1.Name = "panel1";
      this.panel1.Size = new Size(226, 131);
      this.panel1.TabIndex = 0;
      // 
      // nb_increment
      // 
      this.nb_increment.Font = new Font("Segoe UI", 8.75F);
      this.nb_increment.Location = new Point(141, 57);
      this.nb_increment.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
      this.nb_increment.Name = "nb_increment";
      this.nb_increment.Size = new Size(72, 31);
      this.nb_increment.TabIndex = 57;
      this.nb_increment.Value = new decimal(new int[] { 1, 0, 0, 0 });
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.FontSize = MetroFramework.MetroLabelSize.Medium;
      this.label1.FontWeight = MetroFramework.MetroLabelWeight.Light;
      this.label1.ForeColor = Color.Black;
      this.label1.Location = new Point(23, 59);
      this.label1.Name = "label1";
      this.label1.Size = new Size(61, 15);
      this.label1.TabIndex = 58;
      this.label1.Text = "Increment";
      // 
      // nb_startValue
      // 
      this.nb_startValue.Font = new Font("Segoe UI", 8.75F);
      this.nb_startValue.Location = new Point(141, 28);
      this.nb_startValue.Maximum = new decimal(new int[] { 4194303, 0, 0, 0 });
      this.nb_startValue.Name = "nb_startValue";
      this.nb_startValue.Size = new Size(72, 31);
      this.nb_startValue.TabIndex = 74;
      // 
      // label7
      // 
      this.label7.AutoSize = true;
      this.label7.FontSize = MetroFramework.MetroLabelSize.Medium;
      this.label7.FontWeight = MetroFramework.MetroLabelWeight.Light;
      this.label7.ForeColor = Color.Black;
      this.label7.Location = new Point(23, 30);
      this.label7.Name = "label7";
      this.label7.Size = new Size(62, 15);
      this.label7.TabIndex = 75;
      this.label7.Text = "Start Value";
      // 
      // b_save
      // 
      this.b_save.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.b_save.Location = new Point(57, 92);
      this.b_save.Name = "b_save";
      this.b_save.TabIndex = 72;
      this.b_save.Text = "OK";
      this.b_save.UseSelectable = true;
      this.b_save.Click += new EventHandler(this.b_save_Click);
      // 
      // b_cancel
      // 
      this.b_cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.b_cancel.Location = new Point(138, 92);
      this.b_cancel.Name = "b_cancel";
      this.b_cancel.TabIndex = 73;
      this.b_cancel.Text = "Cancel";
      this.b_cancel.UseSelectable = true;
      this.b_cancel.Click += new EventHandler(this.b_cancel_Click);
      // 
      // frmAutoEnum
      // 
      this.AutoScaleMode = AutoScaleMode.None;
      this.ClientSize = new Size(226, 161);
      this.ControlBox = false;
      this.Controls.Add(this.panel1);
      this.KeyPreview = true;
      this.MinimizeBox = false;
      this.Name = "frmAutoEnum";
      this.Resizable = false;
      this.ShadowType = MetroFramework.Forms.MetroFormShadowType.AeroShadow;
      this.ShowInTaskbar = false;
      this.SizeGripStyle = SizeGripStyle.Hide;
      this.Text = "Auto Enumeration Parameters";
      this.Load += new EventHandler(this.frmAutoEnum_Load);
      this.KeyDown += new KeyEventHandler(this.frmAutoEnum_KeyDown);
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      ((ISupportInitialize)(this.nb_increment)).EndInit();
      ((ISupportInitialize)(this.nb_startValue)).EndInit();
      this.ResumeLayout(false);
    }
  }
}
