// Stand-in for the DevExpress XtraGrid controls GridControl, BaseView, GridView and GridColumn,
// built on plain System.Windows.Forms for this project, with only the members the project calls.
// The GridControl shows its MainView's columns and its DataSource's rows in a DataGridView.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    /// <summary>Stand-in for the DevExpress GridControl: shows the rows of DataSource through the
    /// columns of MainView (a GridView) in a DataGridView.</summary>
    public class GridControl : Control, ISupportInitialize
    {
        private const string SpreadsheetNs = "urn:schemas-microsoft-com:office:spreadsheet";

        private readonly DataGridView grid;
        private readonly BaseViewCollection viewCollection = new BaseViewCollection();
        private readonly Dictionary<GridColumn, DataGridViewColumn> shownColumns =
            new Dictionary<GridColumn, DataGridViewColumn>();
        private BaseView mainView;
        private object dataSource;
        private bool initializing;

        public GridControl()
        {
            // Focus goes to the inner grid, as it does into a Panel's controls.
            SetStyle(ControlStyles.Selectable, false);
            grid = new DataGridView();
            grid.Dock = DockStyle.Fill;
            grid.AutoGenerateColumns = false;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.AllowUserToResizeRows = false;
            grid.MultiSelect = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grid.BackgroundColor = SystemColors.Window;
            // A right click focuses the row under the mouse, so the context menu acts on it.
            grid.CellMouseDown += OnGridCellMouseDown;
            Controls.Add(grid);
        }

        /// <summary>The rows shown (a DataTable here). Setting it rebinds the grid.</summary>
        public object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                Bind();
            }
        }

        /// <summary>The view whose columns are shown.</summary>
        public BaseView MainView
        {
            get { return mainView; }
            set
            {
                mainView = value;
                if (mainView != null && mainView.GridControl == null)
                    mainView.GridControl = this;
                Bind();
            }
        }

        public BaseViewCollection ViewCollection
        {
            get { return viewCollection; }
        }

        internal DataGridView Grid
        {
            get { return grid; }
        }

        /// <summary>Writes the visible columns (captions as header row) and the rows, in the order
        /// shown, as an Excel 2003 XML Spreadsheet, which Excel and LibreOffice open under an .xls
        /// name.</summary>
        public void ExportToXls(string filePath)
        {
            GridView view = mainView as GridView;
            List<GridColumn> columns = view == null
                ? new List<GridColumn>()
                : view.ColumnsInDisplayOrder().Where(c => c.Visible).ToList();

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.Encoding = new UTF8Encoding(false);
            using (XmlWriter w = XmlWriter.Create(filePath, settings))
            {
                w.WriteStartDocument();
                w.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
                Start(w, "Workbook");
                w.WriteAttributeString("xmlns", "o", null, "urn:schemas-microsoft-com:office:office");
                w.WriteAttributeString("xmlns", "x", null, "urn:schemas-microsoft-com:office:excel");
                w.WriteAttributeString("xmlns", "ss", null, SpreadsheetNs);

                Start(w, "Styles");
                Start(w, "Style");
                Attr(w, "ID", "Header");
                Start(w, "Font");
                Attr(w, "Bold", "1");
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndElement();

                Start(w, "Worksheet");
                Attr(w, "Name", "Sheet1");
                Start(w, "Table");

                // Without AutoWidth the on-screen column widths are kept (pixels to points).
                if (view != null && !view.OptionsPrint.AutoWidth)
                {
                    foreach (GridColumn column in columns)
                    {
                        DataGridViewColumn shown;
                        Start(w, "Column");
                        if (shownColumns.TryGetValue(column, out shown))
                            Attr(w, "Width",
                                (shown.Width * 0.75).ToString("0.##", CultureInfo.InvariantCulture));
                        w.WriteEndElement();
                    }
                }

                Start(w, "Row");
                foreach (GridColumn column in columns)
                    WriteCell(w, string.IsNullOrEmpty(column.Caption) ? column.FieldName : column.Caption, "Header");
                w.WriteEndElement();

                foreach (object item in RowItems())
                {
                    Start(w, "Row");
                    foreach (GridColumn column in columns)
                        WriteCell(w, DataItems.GetValue(item, column.FieldName), null);
                    w.WriteEndElement();
                }

                w.WriteEndElement(); // Table
                w.WriteEndElement(); // Worksheet
                w.WriteEndElement(); // Workbook
                w.WriteEndDocument();
            }
        }

        void ISupportInitialize.BeginInit()
        {
            initializing = true;
        }

        void ISupportInitialize.EndInit()
        {
            initializing = false;
            Bind();
        }

        protected override void OnContextMenuStripChanged(EventArgs e)
        {
            base.OnContextMenuStripChanged(e);
            grid.ContextMenuStrip = ContextMenuStrip;
        }

        /// <summary>Rebuilds the DataGridView columns from the view's columns and binds the data
        /// source: visible columns ordered by VisibleIndex, then the hidden ones.</summary>
        private void Bind()
        {
            if (initializing)
                return;

            grid.DataSource = null;
            grid.Columns.Clear();
            shownColumns.Clear();

            GridView view = mainView as GridView;
            if (view != null)
            {
                foreach (GridColumn column in view.ColumnsInDisplayOrder())
                {
                    DataGridViewTextBoxColumn shown = new DataGridViewTextBoxColumn();
                    shown.Name = column.Name ?? string.Empty;
                    shown.HeaderText = string.IsNullOrEmpty(column.Caption) ? column.FieldName : column.Caption;
                    shown.DataPropertyName = column.FieldName ?? string.Empty;
                    shown.Visible = column.Visible;
                    grid.Columns.Add(shown);
                    shownColumns[column] = shown;
                }
            }

            grid.DataSource = dataSource;
        }

        /// <summary>The rows in the order shown; before the grid has bound them (not yet on a
        /// form), the data source's own order.</summary>
        private IEnumerable<object> RowItems()
        {
            if (grid.Rows.Count > 0)
                return grid.Rows.Cast<DataGridViewRow>().Select(r => r.DataBoundItem);
            return DataItems.GetList(dataSource).Cast<object>();
        }

        private void OnGridCellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && e.RowIndex >= 0 && e.ColumnIndex >= 0)
                grid.CurrentCell = grid.Rows[e.RowIndex].Cells[e.ColumnIndex];
        }

        private static void WriteCell(XmlWriter w, object value, string styleId)
        {
            Start(w, "Cell");
            if (styleId != null)
                Attr(w, "StyleID", styleId);
            if (value != null && !(value is DBNull))
            {
                string type = "String";
                string text;
                if (IsNumber(value))
                {
                    type = "Number";
                    text = ((IFormattable)value).ToString(value is double || value is float ? "R" : null,
                        CultureInfo.InvariantCulture);
                }
                else
                {
                    text = Convert.ToString(value, CultureInfo.CurrentCulture);
                }
                Start(w, "Data");
                Attr(w, "Type", type);
                w.WriteString(text);
                w.WriteEndElement();
            }
            w.WriteEndElement();
        }

        /// <summary>Starts an element in the default (spreadsheet) namespace, without a
        /// prefix.</summary>
        private static void Start(XmlWriter w, string name)
        {
            w.WriteStartElement(string.Empty, name, SpreadsheetNs);
        }

        /// <summary>Writes an ss: attribute.</summary>
        private static void Attr(XmlWriter w, string name, string value)
        {
            w.WriteAttributeString("ss", name, SpreadsheetNs, value);
        }

        private static bool IsNumber(object value)
        {
            return value is int || value is long || value is short || value is byte || value is decimal
                || value is double || value is float;
        }
    }

    /// <summary>The views of a GridControl.</summary>
    public class BaseViewCollection
    {
        private readonly List<BaseView> views = new List<BaseView>();

        public void AddRange(BaseView[] views)
        {
            this.views.AddRange(views);
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>Stand-in for the DevExpress BaseView: a view shown by a GridControl.</summary>
    public abstract class BaseView : ISupportInitialize
    {
        private string name = string.Empty;

        public GridControl GridControl { get; set; }

        public string Name
        {
            get { return name; }
            set { name = value ?? string.Empty; }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>Stand-in for the DevExpress GridView: the columns of a GridControl and its focused
    /// row.</summary>
    public class GridView : BaseView
    {
        /// <summary>The row handle when no row is focused.</summary>
        private const int InvalidRowHandle = int.MinValue;

        private readonly GridColumnCollection columns = new GridColumnCollection();
        private readonly GridOptionsView optionsView = new GridOptionsView();
        private readonly GridOptionsPrint optionsPrint = new GridOptionsPrint();

        public GridColumnCollection Columns
        {
            get { return columns; }
        }

        public GridOptionsView OptionsView
        {
            get { return optionsView; }
        }

        public GridOptionsPrint OptionsPrint
        {
            get { return optionsPrint; }
        }

        /// <summary>The index of the focused row, negative when no row is focused. Setting it
        /// focuses that row, clamped to the rows there are; with no rows nothing changes.</summary>
        public int FocusedRowHandle
        {
            get
            {
                DataGridView grid = Grid;
                if (grid == null || grid.CurrentRow == null)
                    return InvalidRowHandle;
                return grid.CurrentRow.Index;
            }
            set
            {
                DataGridView grid = Grid;
                if (grid == null || grid.Rows.Count == 0)
                    return;
                DataGridViewColumn firstShown = grid.Columns.Cast<DataGridViewColumn>()
                    .Where(c => c.Visible).OrderBy(c => c.DisplayIndex).FirstOrDefault();
                if (firstShown == null)
                    return;
                int row = Math.Max(0, Math.Min(value, grid.Rows.Count - 1));
                grid.CurrentCell = grid.Rows[row].Cells[firstShown.Index];
            }
        }

        /// <summary>The focused row's value of the field, or null when no row is focused.</summary>
        public object GetFocusedRowCellValue(string fieldName)
        {
            DataGridView grid = Grid;
            if (grid == null || grid.CurrentRow == null)
                return null;
            return DataItems.GetValue(grid.CurrentRow.DataBoundItem, fieldName);
        }

        /// <summary>Visible columns ordered by VisibleIndex, then the hidden ones.</summary>
        internal IEnumerable<GridColumn> ColumnsInDisplayOrder()
        {
            return columns.Items.Where(c => c.Visible).OrderBy(c => c.VisibleIndex)
                .Concat(columns.Items.Where(c => !c.Visible));
        }

        private DataGridView Grid
        {
            get { return GridControl == null ? null : GridControl.Grid; }
        }
    }

    public class GridOptionsView
    {
        public GridOptionsView()
        {
            ShowGroupPanel = true;
        }

        /// <summary>Kept only; this stand-in has no group panel.</summary>
        public bool ShowGroupPanel { get; set; }
    }

    public class GridOptionsPrint
    {
        public GridOptionsPrint()
        {
            AutoWidth = true;
        }

        /// <summary>When false, ExportToXls keeps the on-screen column widths.</summary>
        public bool AutoWidth { get; set; }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    /// <summary>Stand-in for the DevExpress GridColumn: a column bound to a field by FieldName,
    /// headed by Caption, shown when Visible, ordered by VisibleIndex.</summary>
    public class GridColumn
    {
        public GridColumn()
        {
            Caption = string.Empty;
            FieldName = string.Empty;
            Name = string.Empty;
            VisibleIndex = -1;
        }

        public string Caption { get; set; }

        public string FieldName { get; set; }

        public string Name { get; set; }

        public bool Visible { get; set; }

        public int VisibleIndex { get; set; }
    }

    public class GridColumnCollection
    {
        private readonly List<GridColumn> items = new List<GridColumn>();

        public void AddRange(GridColumn[] columns)
        {
            items.AddRange(columns);
        }

        internal List<GridColumn> Items
        {
            get { return items; }
        }
    }
}
