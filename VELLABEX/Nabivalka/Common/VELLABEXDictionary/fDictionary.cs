/*
 * Shows one read-only reference table, chosen by the name the constructor receives, in a grid with
 * optional filtering, searching, multi-column sorting and printing. On Load, SetDgvDataSource runs
 * one branch for that name. The branch loads rows through GetDataSource, which queries SQLite once
 * per table and caches the result in _dataSet, or through a helper class. It binds the rows, sets
 * headers and printColumns, shows the filter combo or search boxes it needs, and attaches its own
 * search handler to btnSearch. Filter and search handlers rebuild the BindingSource filter, and
 * every filter or sort change refills the image columns that show flag values. The print menu
 * items build a print copy of the grid from printColumns and pass it to
 * InstallTableLocalProperties for the print dialog and preview.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Printing;
using VELLABEX.Domain.Base;
using VELLABEX.Nabivalka.Common.Printing.DataGridViewPrint.DotNet2;
using VELLABEX.Nabivalka.Common.Printing.DataGridViewPrint.DotNet2.Tools;
using VELLABEX.Nabivalka.Common.CustomPrintModule;
using VELLABEX.Nabivalka.Common.CustomPrintModule.PrintBlocks;

namespace VELLABEX.Nabivalka.Common.VELLABEXDictionary
{
    public partial class fDictionary : Form
    {
       
        #region Fields, constructor

        /// <summary>
        /// Read from the application configuration when the form is created. Only GetDataSource
        /// uses it, so every table query goes to this database rather than to _connStr.
        /// </summary>
        string connection = ConfigurationManager.ConnectionStrings["DatabaseConnectionString"].ConnectionString;
        

        /// <summary>
        /// Passed only to the helper classes (special-mark statuses, payer statuses), never to
        /// GetDataSource.
        /// </summary>
        readonly string _connStr;

        /// <summary>
        /// The menu item name that selects the branch in SetDgvDataSource.
        /// cbFilter_SelectedIndexChanged and the print calls also compare against it.
        /// </summary>
        private string _dictionaryName;
        /// <summary>
        /// Created on the first GetDataSource call and holding one DataTable per table name.
        /// FillCbFilterOrgStatus reads its TBLPPSORGSTATUS table directly, so that table must
        /// already be loaded.
        /// </summary>
        private DataSet _dataSet;
        /// <summary>
        /// Stays null for mnItmStatusHistory, which binds a DataTable directly, and for an unknown
        /// name. The filter and sort handlers test for null before using it.
        /// </summary>
        private BindingSource _bindingSource;
        /// <summary>
        /// Replaced on every print run by InstallTableLocalProperties.
        /// </summary>
        private PrintingDataGridViewProvider printProvider;
        /// <summary>
        /// Column names, in print order, that each Dgv* method sets for its dictionary. The print
        /// menu handlers pass them to PrintModule.
        /// </summary>
        private string[] printColumns;
        /// <summary>
        /// Sort priority list. The most recently sorted column is first, and each column appears at
        /// most once.
        /// </summary>
        List<KeyValuePair<string, SortOrder>> _priorityOrderSort = new List<KeyValuePair<string, SortOrder>>();

        /// <summary>
        /// Only stores the arguments. Nothing is queried until the form's Load event calls
        /// SetDgvDataSource.
        /// </summary>
        public fDictionary(string dictionaryName, string connectionString)
        {
            InitializeComponent();
            this._connStr = connectionString;
            this._dictionaryName = dictionaryName;

        }

        #endregion

        #region Additional methods

        /// <summary>
        /// Refills both image columns. A dictionary has at most one of them, so the missing column
        /// makes row.Cells[name] throw, and each call is wrapped separately so that this failure is
        /// ignored.
        /// </summary>
        void RefreshImages()
        {
            try
            {
                RefreshImageColumn("leader", "ISLEADER");
            } catch { }
            try
            {
                RefreshImageColumn("ByUse", "ACTIVITYTYPECODE_BYUSE");
            }
            catch { }
        }

        /// <summary>
        /// Обновляет картинками ячейки столбца
        /// </summary>
        /// <param name="newColumnName">Наименование столбца для обновления</param>
        /// <param name="sourceColumnName">Наименование столбца для проверки ячеек для выбора картинки</param>
        void RefreshImageColumn(string newColumnName, string sourceColumnName)
        {
            // Both bitmaps are read once and shared by every cell of the column.
            Bitmap ok = Resource.bot_ok;
            Bitmap none = Resource.bot_none;
            foreach (DataGridViewRow row in dgvDictionary.Rows)
            {
                DataGridViewImageCell cell = (DataGridViewImageCell)row.Cells[newColumnName];
                // Only a source value that prints as "1" gets the ok image. For example, ISLEADER
                // 1 gives ok, while 0 or DBNull (which prints as "") gives none. A null Value
                // would throw here, and RefreshImages swallows that.
                if (row.Cells[sourceColumnName].Value.ToString() == "1")//ок
                {
                    cell.Value = ok;
                }
                else
                {
                    cell.Value = none;
                }
            }
        }

        /// <summary>
        /// Добавляет новый столбец показывающий картинками значение другого столбца
        /// </summary>
        /// <param name="headerText">Заргловок столбца</param>
        /// <param name="newColumnName">Наименование столбца</param>
        /// <param name="sourceColumnName">Наименование столбца для проверки ячеек для выбора картинки</param>
        void AddImageColumn(string headerText, string newColumnName, string sourceColumnName)
        {
            // The image column is unbound. The grid's data source knows nothing of it, so its
            // cells hold only what RefreshImageColumn writes.
            DataGridViewImageColumn newImageColumn = new DataGridViewImageColumn()
            {
                HeaderText = headerText,
                Name = newColumnName,
                CellTemplate = new DataGridViewImageCell()
            };
            // Added after the generated data columns, so it appears last unless DisplayIndex is
            // changed.
            dgvDictionary.Columns.Add(newImageColumn);
            // Filled immediately, because the new column starts with no images.
            RefreshImageColumn(newColumnName, sourceColumnName);
        }

        /// <summary>
        /// Экранирует текст для подстановки в шаблон LIKE выражения фильтра
        /// </summary>
        static string EscapeFilterValue(string value)
        {
            // Null and "" come back unchanged.
            if (string.IsNullOrEmpty(value))
                return value;
            // The result is at least as long as the input, since every escape only adds
            // characters.
            StringBuilder escaped = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                // Escaping follows DataColumn expression rules for a LIKE pattern inside single
                // quotes. Wildcard and bracket characters become literal when wrapped in brackets,
                // and a quote is doubled. Example: 50%'a becomes 50[%]''a.
                switch (c)
                {
                    case '[':
                    case ']':
                    case '%':
                    case '*':
                        // Wrapping each special character in brackets makes LIKE match it
                        // literally. For example, a*b becomes a[*]b, so only the text a*b matches.
                        escaped.Append('[').Append(c).Append(']');
                        break;
                    case '\'':
                        // Doubling the quote keeps it inside the quoted literal of the filter
                        // string, e.g. a'b becomes a''b.
                        escaped.Append("''");
                        break;
                    default:
                        escaped.Append(c);
                        break;
                }
            }
            return escaped.ToString();
        }

        #endregion

        #region Control events

      

        /// <summary>
        /// Each branch first assigns the grid's DataSource, then calls its Dgv* method. The Dgv*
        /// methods look up columns by name, and those columns exist only after binding. Branches
        /// with a search box add their own handler to btnSearch.Click, and Load runs this once per
        /// form, so each handler is attached once.
        /// </summary>
        private void SetDgvDataSource(string dictionaryName)
        {
            switch (dictionaryName)
            {
                #region mnItmVellabexProf
                // Professions dictionary: search box, an image column for ACTIVITYTYPECODE_BYUSE
                // and a yes/no filter on it.
                case "mnItmVellabexProf":
                    {
                        _bindingSource = GetProfessionDataSource();
                        dgvDictionary.DataSource = _bindingSource;
                        DgvProfession();
                        ShowSearching();
                        // Must come before FillCbFilterImgExist. Setting SelectedIndex there
                        // raises cbFilter_SelectedIndexChanged, whose RefreshImages expects the
                        // ByUse column to exist.
                        AddImageColumn("По применению", "ByUse", "ACTIVITYTYPECODE_BYUSE");
                        FillCbFilterImgExist();
                        ShowFiltering("По применению");

                        // Enter in the search box and the button both reach this handler, through
                        // txtSearchString_KeyPress and PerformClick.
                        btnSearch.Click += new EventHandler(VELLABEXProfSearch);

                        break;
                    }
                #endregion

                #region mnItmSpecialMarks
                // Special marks dictionary: the combo filters on the Resolution column, and the
                // search box matches code and section names.
                case "mnItmSpecialMarks":
                    {

                        _bindingSource = GetSpecialMarksDataSource();
                        dgvDictionary.DataSource = _bindingSource;
                        // The first item's tail " IS NOT NULL" is also what SpecMarksSearch
                        // appends when no status is picked. The search then keeps only rows whose
                        // RESOLUTION is set.
                        cbFilter.Items.Add(new FilterStruct { Name = "Показать все", Index = " IS NOT NULL" });


                        // Status texts come from the helper class, not from the loaded table.
                        var statuses = new SpecalMarkDBForDict(_connStr).GetSpecialMarksResolution();



                        foreach (string item in statuses)
                        {
                            // Each status becomes an equality tail. For example, status X gives
                            // ='X', and cbFilter_SelectedIndexChanged turns that into
                            // Trim(Resolution) ='X'.
                            cbFilter.Items.Add(new FilterStruct { Name = item, Index = string.Format("='{0}'", item) });
                        }


                        // Raises cbFilter_SelectedIndexChanged. With index 0, that removes any
                        // filter.
                        cbFilter.SelectedIndex = 0;
                        ShowFiltering("Наименование документа");
                        DgvSpecialMarks();
                        ShowSearching();

                        btnSearch.Click += new EventHandler(SpecMarksSearch);
                        break;
                    }
                #endregion

                #region mnItmOrgStatus
                // Organisation status dictionary: combo filter only, with no search box and no
                // search handler.
                case "mnItmOrgStatus":
                    {
                        _bindingSource = GetOrgStatusDataSource();
                        dgvDictionary.DataSource = _bindingSource;
                        // Must follow GetOrgStatusDataSource, because it reads the TBLPPSORGSTATUS
                        // table from _dataSet. It may preselect the actual organisation kind,
                        // which raises the combo handler and filters the grid at once.
                        FillCbFilterOrgStatus();
                        DgvOrgStatus();
                        ShowFiltering("Наименование вида организации");



                        break;
                    }
                #endregion

                #region mnItmActivityTypes
                // Activity types: grid only. The filter panel stays collapsed and hidden.
                case "mnItmActivityTypes":
                    {
                        _bindingSource = GetActivityTypesDataSource();
                        dgvDictionary.DataSource = _bindingSource;
                        DgvActivityTypes();
                        break;
                    }
                #endregion

                #region mnItmOkrb
                // OKRB professions: search box, an image column for ISLEADER and a yes/no filter
                // on it.
                case "mnItmOkrb":
                    {
                        _bindingSource = GetOkrbDataSource();
                        dgvDictionary.DataSource = _bindingSource;
                        DgvOkrb();
                        // Added before FillCbFilterImgExist for the same reason as in the
                        // professions branch.
                        AddImageColumn("Руководители", "leader", "ISLEADER");
                        ShowSearching();
                        FillCbFilterImgExist();
                        ShowFiltering("Руководитель");

                        dgvDictionary.Refresh();
                        btnSearch.Click += new EventHandler(OKRBSearch);
                        break;
                    }
                #endregion

                #region mnItmProfDet
                // Profession details: grid only, with no filter or search.
                case "mnItmProfDet":
                    {
                        _bindingSource = GetProfDetailsDataSource();
                        dgvDictionary.DataSource = _bindingSource;
                        DgvProfDetails();



                        break;
                    }
                #endregion

                #region mnItmOrgSubType
                // Organisation subtypes: grid only. DgvOrgSubTypes also hides the top panel.
                case "mnItmOrgSubType":
                    {
                        _bindingSource = GetOrgSubTypesDataSource();
                        dgvDictionary.DataSource = _bindingSource;
                        DgvOrgSubTypes();



                        break;
                    }
                #endregion

                // Binds a DataTable built from the helper's status list directly, so
                // _bindingSource is not assigned here and no search handler is attached.
                case "mnItmStatusHistory":
                             {
                        var dataSource = new PayerStatusForDictHelpers(_connStr).GetStatuses();
                        dgvDictionary.DataSource = Utils.ToDataTable(dataSource);
                        DgvStatusHistory();



                        break;
                    }

                #region mnItmOKRBOfficialDoc2017
                // OKRB-2017 mapping: two search boxes and no combo. OKRB2017Search builds its
                // filter from the boxes alone.
                case "mnItmOKRBOfficialDoc2017":
                    _bindingSource = GetOkrb20092017DataSource();
                    dgvDictionary.DataSource = _bindingSource;
                    DgvOkrb20092017();

                    btnSearch.Click += new EventHandler(OKRB2017Search);


                    // Shows the second box in the combo's place and sets both labels.
                    ShowCustomSearching();
                    break;
                #endregion
                // An unknown name leaves the grid unbound and the filter panel collapsed, as Load
                // set it.
                default:
                    break;

            }
            
        }

        #region Data sources
        /// <summary>
        /// Header texts and printColumns use the aliases written in GetOkrb20092017DataSource.
        /// GetDataSource keeps the query's spelling for these names.
        /// </summary>
        private void DgvOkrb20092017()
        {
            dgvDictionary.Columns["okrbCode"].HeaderText = "Код профессии (должности) для целей ППС";
            dgvDictionary.Columns["subCode"].HeaderText = "Подкод профессии (должности) для целей ППС";
            dgvDictionary.Columns["vellabexName"].HeaderText = "Наименование профессии (должности) для целей ППС";
            dgvDictionary.Columns["vellabexBeginDate"].HeaderText = "Дата введения профессии (должности) для целей ППС";
            dgvDictionary.Columns["vellabexRecExpireDate"].HeaderText = "Дата исключения профессии (должности) для целей ППС";
            dgvDictionary.Columns["okrb2017Code"].HeaderText = "Код профессии (должности) по ОКРБ-2017";
            dgvDictionary.Columns["okrb2017Name"].HeaderText = "Наименование профессии (должности) по ОКРБ-2017";
            dgvDictionary.Columns["beginDate"].HeaderText = "Дата введения профессии (должности) по ОКРБ-2017";
            dgvDictionary.Columns["endDate"].HeaderText = "Дата исключения профессии (должности) по ОКРБ-2017";
            dgvDictionary.Columns["activityTypeCode"].HeaderText = "Коды вида деятельности";

            // The print order follows the query's column order.
            printColumns = new string[] { "okrbCode", "subCode", "vellabexName", "vellabexBeginDate", "vellabexRecExpireDate", "okrb2017Code", "okrb2017Name", "beginDate" ,"endDate", "activityTypeCode"};

        }

        private BindingSource GetOkrb20092017DataSource()
        {
            // Both tables have a begin date. The a.* dates are aliased so they stay apart from
            // pp.beginDate and pp.endDate, and the grid addresses all four columns by name.
            string selectCommand = @"select a.okrbCode, a.subCode, a.vellabexName, a.beginDate as vellabexBeginDate, a.recExpireDate as vellabexRecExpireDate, pp.okrb2017Code, pp.okrb2017Name, pp.beginDate, pp.endDate, pp.activityTypeCode
							from TBLPPSTOOKRB2017 pp
							inner join tblVELLABEXProfession a on a.professionId = pp.professionId";

            // Cache key in _dataSet, distinct from the source table names.
            string tableName = "tblVellabexToOkrb2017";

            return GetDataSource(selectCommand, tableName);

            
        }
        #endregion
        /// <summary>
        /// Событие, которое срабатывает при загрузке формы (1ое событие, срабатывает при форм.шоу)
        /// </summary>

        private void fDictionary_Load(object sender, EventArgs e)
        {
            // Collapses the top panel before any branch runs. ShowFiltering, ShowSearching and
            // ShowCustomSearching widen it to 70 when a branch needs it.
            splitContainer1.SplitterDistance = 0;
            this.SetDgvDataSource(_dictionaryName);

        }

        /// <summary>
        /// Разрешает фильтрование
        /// </summary>
        /// <param name="filterName">Текст label, соответствующий свойствам фильтрования грида </param>
        void ShowFiltering(string filterName)
        {
            // The group box and each of its controls start hidden in the designer, so each one is
            // shown explicitly.
            grbFilter.Visible = true;
            cbFilter.Visible = true;
            lblFilter.Visible = true;
            lblFilter.Text = filterName;

            // Opens the top panel wide enough for the 65-pixel filter group.
            splitContainer1.SplitterDistance = 70;
        }

        /// <summary>
        /// Разрешает поиск
        /// </summary>
        void ShowSearching()
        {
            // The search label text is set by the branch's Dgv* method, not here.
            grbFilter.Visible = true;
            splitContainer1.SplitterDistance = 70;
            txtSearchString.Visible = true;
            btnSearch.Visible = true;
            lblSearchAim.Visible = true;
        }

        /// <summary>
        /// Used only by the OKRB-2017 branch.
        /// </summary>
        void ShowCustomSearching()
        {
            grbFilter.Visible = true;
            // The combo is hidden, and its label is reused for the second search box.
            cbFilter.Visible = false;
            lblFilter.Visible = true;

            splitContainer1.SplitterDistance = 70;
            txtSearchString.Visible = true;

            // The second box takes the combo's position and the first box's size, so the two
            // search fields line up.
            txtSearchString2.Location = cbFilter.Location;
            txtSearchString2.Size = txtSearchString.Size;
            // Clears the placeholder text set in the designer, which would otherwise enter the
            // search.
            txtSearchString2.Text = "";
            txtSearchString2.Visible = true;
            btnSearch.Visible = true;
            lblSearchAim.Visible = true;
            // lblSearchAim labels txtSearchString, which OKRB2017Search matches against the
            // okrb2017 columns.
            lblSearchAim.Text = "Код/наименование профессии (должности) по ОКРБ-2017";
            // lblFilter labels txtSearchString2, which OKRB2017Search matches against vellabexName
            // and okrbCode.
            lblFilter.Text = "Код/наименование профессии (должности) для целей ППС";
        }

        /// <summary>
        /// Requires a row whose PPSORGSTATUSID equals the actual status ID. Otherwise Select
        /// returns no rows and [0] throws IndexOutOfRangeException. With no payer yet (no status
        /// history) there is no actual status, and no kind is preselected.
        /// </summary>
        void FillCbFilterOrgStatus()
        {
            // Counts kinds in table order. Item 0 of the combo is the show-all item, so the kind
            // at position i is combo item i + 1.
            int i = 0; //Счетчик

            // Returns null when there is no status history, and that is the case the null checks
            // below handle.
            PayerStatusForDict actualStatus = new PayerStatusForDictHelpers(_connStr).ActualStatus();
            // With a null status the ?. gives null and the filter becomes PPSORGSTATUSID='', which
            // is never evaluated, because the null branch on the next lines skips Select.
            string filter = string.Format("PPSORGSTATUSID='{0}'", actualStatus?.VELLABEXOrgStatusID);

            // Distinct name and number pairs become the combo items.
            DataTable kinds = _dataSet.Tables["TBLPPSORGSTATUS"].DefaultView.ToTable(true, new string[] { "PPSORGKINDNAME", "PPSORGKINDNUM" });

            // Example: the actual status has ID 7, the row with PPSORGSTATUSID 7 has PPSORGKINDNUM
            // 3, so actualKindNum is 3 and the combo item for kind 3 is selected.
            int actualKindNum = actualStatus == null ? BaseDTO.Int_NullValue : Convert.ToInt32(_dataSet.Tables["TBLPPSORGSTATUS"].Select(filter)[0]["PPSORGKINDNUM"]);

            // The show-all item is added first, so kind items start at index 1.
            cbFilter.Items.Add(new FilterStruct() { Name = "Показать все", Index = " IS NOT NULL" });
            foreach (DataRow row in kinds.Rows)
            {
                // The tail is an equality on the kind name, such as ='name'.
                // cbFilter_SelectedIndexChanged prefixes it with PPSORGKINDNAME.
                cbFilter.Items.Add(new FilterStruct() { Name = row[0].ToString(), Index = string.Format("='{0}'", row[0]) });
                // Int_NullValue stands for no actual status here, so no row number is expected to
                // equal it and nothing gets preselected.
                if (actualKindNum == Convert.ToInt32(row[1]))
                {
                    // Setting SelectedIndex raises cbFilter_SelectedIndexChanged, which filters
                    // the grid to this kind while the combo is still being filled.
                    cbFilter.SelectedIndex = i + 1; //Если счетчик совпал с типом организации, который является ActualStatus
                }
                i++;
            }
        }

        /// <summary>
        /// Tails for a flag column that holds 1 or NULL: any value, equal to 1, or NULL. Index 0
        /// (any value) removes the filter in the combo handler.
        /// </summary>
        void FillCbFilterImgExist()
        {
            cbFilter.Items.Add(new FilterStruct() { Index = " IS NOT NULL", Name = "Любое значение" });
            cbFilter.Items.Add(new FilterStruct() { Index = "=1", Name = "Да" });
            cbFilter.Items.Add(new FilterStruct() { Index = "IS NULL", Name = "Нет" });
            // Raises cbFilter_SelectedIndexChanged, which removes the filter and refills the
            // images.
            cbFilter.SelectedIndex = 0;
        }

        /// <summary>
        /// All filters go through the BindingSource, so they apply to the bound DataView and not to
        /// the cached DataTable.
        /// </summary>
        private void DataFiltering(string filter)
        {
            _bindingSource.Filter = filter;
        }
        #region Control events

        /// <summary>
        /// The branches attach their own search handlers to the button, and those do the work.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
        }

        private void cbFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Items that are not FilterStruct are skipped by the null check below.
            FilterStruct selectedItem = (cbFilter.Items[cbFilter.SelectedIndex] as FilterStruct);
            if (selectedItem != null)
            {
                if (_bindingSource != null)
                {
                    // Index 0 is the show-all item in every combo that gets filled. The OKRB-2017
                    // branch has no items, so the name check keeps index 0 from clearing its text
                    // search.
                    if (cbFilter.SelectedIndex == 0 && _dictionaryName != "mnItmOKRBOfficialDoc2017")


                    {
                        // Removing the filter rather than applying the show-all tail also keeps
                        // rows whose column is NULL.
                        this._bindingSource.RemoveFilter();
                    }
                    else if (_dictionaryName == "mnItmSpecialMarks")
                    {
                        // Resolution is trimmed so that padded values still equal the status text.
                        // Example: item X gives Trim(Resolution) ='X'.
                        DataFiltering(string.Format("Trim({0}) {1}", "Resolution", selectedItem.Index));
                    }
                    else if (_dictionaryName == "mnItmOrgStatus")
                    {
                        // Example: kind item A gives PPSORGKINDNAME ='A'.
                        DataFiltering(string.Format("{0} {1}", "PPSORGKINDNAME", selectedItem.Index));
                    }
                    else if (_dictionaryName == "mnItmVellabexProf")
                    {
                        // Example: the yes item gives ACTIVITYTYPECODE_BYUSE =1, and the no item
                        // gives ACTIVITYTYPECODE_BYUSE IS NULL.
                        DataFiltering(string.Format("{0} {1}", "ACTIVITYTYPECODE_BYUSE", selectedItem.Index));
                    }
                    else if (_dictionaryName == "mnItmOkrb")
                        DataFiltering(string.Format("{0} {1}", "ISLEADER", selectedItem.Index));

                    // Changing the filter makes the grid rebuild its rows, and the unbound image
                    // cells then lose their pictures, so they are refilled after every filter
                    // change.
                    RefreshImages();
                }
            }
        }

        /// <summary>
        /// Shared by both search boxes.
        /// </summary>
        private void txtSearchString_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter arrives as a carriage return.
            if (e.KeyChar == '\r')
            {
                // Runs whichever search handler the branch attached to the button.
                btnSearch.PerformClick();
            }
        }

        /// <summary>
        /// The old filter is removed first, so the new expression replaces the combo filter instead
        /// of adding to it.
        /// </summary>
        private void OKRBSearch(object sender, EventArgs e)
        {
            _bindingSource.RemoveFilter();
            FilterStruct selectedItem = (cbFilter.Items[cbFilter.SelectedIndex] as FilterStruct);
            // The name matches anywhere and the code only as a prefix, with the code converted to
            // a string so that LIKE applies to it. Example: text 12 with the yes item gives
            // (okrbname LIKE '%12%' OR CONVERT(OKRBCODE,'System.String') LIKE '12%') and ISLEADER
            // =1.
            if(cbFilter.SelectedIndex >0)
                DataFiltering(string.Format("(okrbname LIKE '%{0}%' OR CONVERT(OKRBCODE,'System.String') LIKE '{0}%') and ISLEADER {1}", EscapeFilterValue(txtSearchString.Text), selectedItem.Index));
            else
                DataFiltering(string.Format("okrbname LIKE '%{0}%' OR CONVERT(OKRBCODE,'System.String') LIKE '{0}%'", EscapeFilterValue(txtSearchString.Text), selectedItem.Index));

            // The filter change rebuilds the rows, so the leader images are refilled.
            RefreshImages();
        }

        /// <summary>
        /// Every column matches only as a prefix of the typed text. The combo's tail is always
        /// appended, so with the show-all item selected the filter keeps only rows with RESOLUTION
        /// not null.
        /// </summary>
        private void SpecMarksSearch(object sender, EventArgs e)
        {
            _bindingSource.RemoveFilter();
            FilterStruct selectedItem = (cbFilter.Items[cbFilter.SelectedIndex] as FilterStruct);

            // Example: text 2 with status X gives a filter that keeps rows where any of the six
            // columns starts with 2 and RESOLUTION ='X'.
            DataFiltering(string.Format("(SectionName LIKE '{0}%'or SubSectionName LIKE '{0}%'  or PARAGRAPHNAME LIKE '{0}%' or SUBPARAGRAPHNAME LIKE '{0}%' or POSITIONNAME LIKE '{0}%' or SPECIALMARKCODE LIKE '{0}%') and RESOLUTION {1}", EscapeFilterValue(txtSearchString.Text), selectedItem.Index));

            RefreshImages();
        }

        /// <summary>
        /// Same rules as OKRBSearch, with the VELLABEX name as a third alternative.
        /// </summary>
        private void VELLABEXProfSearch(object sender, EventArgs e)
        {
            // Clears the current filter, which may have come from the combo, before building the
            // search filter.
            _bindingSource.RemoveFilter();
            FilterStruct selectedItem = (cbFilter.Items[cbFilter.SelectedIndex] as FilterStruct);
            if(cbFilter.SelectedIndex >0)
                DataFiltering(string.Format("(okrbname LIKE '%{0}%' OR ppsname LIKE '%{0}%' OR CONVERT(okrbcode,'System.String') LIKE '{0}%') and ACTIVITYTYPECODE_BYUSE {1}", EscapeFilterValue(txtSearchString.Text), selectedItem.Index));
            else
                DataFiltering(string.Format("okrbname LIKE '%{0}%' OR ppsname LIKE '%{0}%' OR CONVERT(okrbcode,'System.String') LIKE '{0}%'", EscapeFilterValue(txtSearchString.Text), selectedItem.Index));
            // Repaints the grid after the filter change.
            dgvDictionary.Refresh();
            // Refills the ByUse images in the rebuilt rows.
            RefreshImages();
        }

        /// <summary>
        /// Each text box adds its own group only when it is not blank, and " and " joins the groups
        /// only when both are present. With both boxes blank the filter is "", which shows all
        /// rows. Blankness is tested on trimmed text, but the pattern uses the text as typed,
        /// spaces included. The OKRB-2017 code matches anywhere, the VELLABEX code only as a prefix. The
        /// combo plays no part.
        /// </summary>
        void OKRB2017Search(object sender, EventArgs e)
        {
            // The previous filter is cleared first. When both boxes are blank the empty string
            // applied below keeps the list unfiltered.
            _bindingSource.RemoveFilter();
            string vellabexProf = "";
            string okrb2017 = "";

            // " and " is used only when both boxes hold text, so a single group never gets a stray
            // connector.
            var and = !string.IsNullOrEmpty(txtSearchString2.Text.Trim()) & !string.IsNullOrEmpty(txtSearchString.Text.Trim()) ? " and " : "";

            // Example: txtSearchString2 holding 12 gives " (vellabexName LIKE '%12%' OR
            // CONVERT(okrbCode,'System.String') LIKE '12%') ".
            if(!string.IsNullOrEmpty(txtSearchString2.Text.Trim()))
                vellabexProf = string.Format(" (vellabexName LIKE '%{0}%' OR CONVERT(okrbCode,'System.String') LIKE '{0}%') ", EscapeFilterValue(txtSearchString2.Text));
            if (!string.IsNullOrEmpty(txtSearchString.Text.Trim()))
                okrb2017 = string.Format(" (okrb2017Name LIKE '%{0}%' OR okrb2017Code LIKE '%{0}%') ", EscapeFilterValue(txtSearchString.Text));

            // Example: both boxes filled gives group1 + " and " + group2. Only the second box
            // filled gives group1 alone.
            DataFiltering(vellabexProf + and  + okrb2017);
            dgvDictionary.Refresh();

            
        }

        #endregion


        #endregion

        /// <summary>
        /// Each user sort moves the sorted column to the front of _priorityOrderSort. Earlier sort
        /// columns stay behind it as tie-breakers, so the BindingSource sorts on several columns
        /// while the grid shows a glyph on one.
        /// </summary>
        private void dgvDictionary_Sorted(object sender, EventArgs e)
        {
            var gridView = (sender as DataGridView);
            string columnNameSort = gridView.SortedColumn.Name;
            SortOrder ordersSort = gridView.SortOrder;
            // Drops any earlier entry for this column, so a column can appear only once in the
            // list.
            _priorityOrderSort.RemoveAll(x => x.Key.Equals(columnNameSort));
            // A sort order of None only removes the column, and the BindingSource keeps its
            // current sort.
            if (ordersSort == SortOrder.Ascending || ordersSort == SortOrder.Descending)
            {
                // Example: sorting A ascending, then B descending, leaves the list as B DESC, A
                // ASC.
                _priorityOrderSort.Insert(0, new KeyValuePair<string, SortOrder>(columnNameSort, ordersSort));
                // Null for the status history dictionary, whose grid is bound straight to a
                // DataTable, so the grid's own single-column sort is all that applies there.
                if (_bindingSource != null)
                {
                    _bindingSource.Sort = GetSortExpression();
                }
            }
            // Sorting reorders the rows, so the images are refilled.
            RefreshImages();
        }

        /// <summary>
        /// Joins the priority list into a DataView sort string, for example B DESC, A ASC. An empty
        /// list gives "".
        /// </summary>
        string GetSortExpression()
        {
            StringBuilder sortString = new StringBuilder();
            foreach (var keyValue in _priorityOrderSort)
            {
                // Any order other than Ascending is written as DESC. The Sorted handler adds only
                // Ascending or Descending entries.
                sortString.Append(string.Format("{0} {1}, ", keyValue.Key, keyValue.Value == SortOrder.Ascending ? "ASC" : "DESC"));
            }
            // Removes the trailing comma and space that the loop leaves after the last entry.
            if (_priorityOrderSort.Count > 0) 
                sortString.Remove(sortString.Length - 2, 2);
            return sortString.ToString();
        }

        /// <summary>
        /// Loads each table once per form. _dataSet caches it under tableName, and later calls
        /// return a new BindingSource over the same loaded rows without querying again. Fill opens
        /// and closes the connection itself; connection, adapter and command are disposed after it. The connection string here comes from the
        /// configuration field, not _connStr.
        /// </summary>
        private BindingSource GetDataSource(string selectCommand,
                                            string tableName)
        {
            // The DataSet is created lazily, so later calls share one cache.
            if (_dataSet == null) _dataSet = new DataSet();

            // Only a table name not yet in the cache causes a query. A second branch using the
            // same name would get the first query's rows.
            if (_dataSet.Tables[tableName] == null)
            {
                using (SQLiteConnection cnConnection = new SQLiteConnection())
                using (SQLiteDataAdapter daDataAdapter = new SQLiteDataAdapter())
                using (SQLiteCommand cmCommand = new SQLiteCommand())
                {
                    // Uses the configured string from the connection field.
                    cnConnection.ConnectionString = connection;


                    cmCommand.CommandText = selectCommand;
                    cmCommand.Connection = cnConnection;

                    daDataAdapter.SelectCommand = cmCommand;

                    // The table is created under tableName, and its column types come from the
                    // query result.
                    daDataAdapter.Fill(_dataSet, tableName);
                }
                // SQLite names the columns as the schema declares them; the grid addresses them as the query writes them
                foreach (DataColumn column in _dataSet.Tables[tableName].Columns)
                {
                    // Matching ignores case and takes the first occurrence in the query text.
                    // Example: schema column okrbcode, query text OKRBCODE, so the column is
                    // renamed OKRBCODE.
                    int at = selectCommand.IndexOf(column.ColumnName, StringComparison.OrdinalIgnoreCase);
                    // A name not found in the query (at = -1) is left as SQLite returned it.
                    if (at >= 0) column.ColumnName = selectCommand.Substring(at, column.ColumnName.Length);
                }

            }
            

            // A new BindingSource on every call, so filter and sort belong to the returned source,
            // not to the cached table. The empty DataMember binds the table itself.
            return new BindingSource(_dataSet.Tables[tableName], "");

        }

        #region Datagridview on forms

        #region Спец показатели

        

        /// <summary>
        /// Resolution is hidden but stays bound, because the combo filter and SpecMarksSearch both
        /// test it.
        /// </summary>
        private void DgvSpecialMarks()
        {
            #region Work with table

            dgvDictionary.Columns["Resolution"].Visible = false;

            dgvDictionary.Columns["SectionName"].HeaderText = "Наименование раздела";
            dgvDictionary.Columns["SectionNum"].HeaderText = "№ раздела";
            dgvDictionary.Columns["SubSectionName"].HeaderText = "Наименование подраздела (главы)";
            dgvDictionary.Columns["SubSectionNum"].HeaderText = "№ подраздела";
            dgvDictionary.Columns["PARAGRAPHNUM"].HeaderText = "№ пункта";
            dgvDictionary.Columns["PARAGRAPHNAME"].HeaderText = "Наименование пункта";

            dgvDictionary.Columns["SUBPARAGRAPHNUM"].HeaderText = "№ подпункта";
            dgvDictionary.Columns["SUBPARAGRAPHNAME"].HeaderText = "Наименование подпункта";

            dgvDictionary.Columns["POSITIONNUM"].HeaderText = "№ позиции";
            dgvDictionary.Columns["POSITIONNAME"].HeaderText = "Наименование позиции";
            dgvDictionary.Columns["IMPLEMENTATIONDATE"].HeaderText = "Дата введения";
            dgvDictionary.Columns["EXCLUSIONDATE"].HeaderText = "Дата исключения";
            dgvDictionary.Columns["SPECIALMARKCODE"].HeaderText = "Код особого показателя";

            // DisplayIndex moves the code column to the front without changing the query's column
            // order. The search and filter expressions still use the column names.
            dgvDictionary.Columns["SPECIALMARKCODE"].DisplayIndex = 0;
            dgvDictionary.Columns["SectionNum"].DisplayIndex = 1;
            dgvDictionary.Columns["SectionName"].DisplayIndex = 2;
            dgvDictionary.Columns["SubSectionNum"].DisplayIndex = 3;
            dgvDictionary.Columns["SubSectionName"].DisplayIndex = 4;
            dgvDictionary.Columns["PARAGRAPHNUM"].DisplayIndex = 5;
            dgvDictionary.Columns["PARAGRAPHNAME"].DisplayIndex = 6;
            dgvDictionary.Columns["SUBPARAGRAPHNUM"].DisplayIndex = 7;
            dgvDictionary.Columns["SUBPARAGRAPHNAME"].DisplayIndex = 8;

            dgvDictionary.Columns["POSITIONNUM"].DisplayIndex = 9;
            dgvDictionary.Columns["POSITIONNAME"].DisplayIndex = 10;
            dgvDictionary.Columns["IMPLEMENTATIONDATE"].DisplayIndex = 11;
            dgvDictionary.Columns["EXCLUSIONDATE"].DisplayIndex = 12;

            // Same order as the DisplayIndex values above, so the printout matches the screen.
            printColumns = new string[] {"SPECIALMARKCODE", "SectionNum", "SectionName", "SubSectionNum",
                                         "SubSectionName", "PARAGRAPHNUM", "PARAGRAPHNAME", "SUBPARAGRAPHNUM",
                                         "SUBPARAGRAPHNAME", "POSITIONNUM", "POSITIONNAME", "IMPLEMENTATIONDATE",
                                         "EXCLUSIONDATE"};

            #endregion

            #region Work with searching

            // Labels the search box, which matches the code and the section, paragraph and
            // position names.
            lblSearchAim.Text = "Код/наименование";
            #endregion
        }

        /// <summary>
        /// Only rows with a special-mark code are loaded, in the table's sortOrder sequence. Later
        /// grid sorts override that order.
        /// </summary>
        private BindingSource GetSpecialMarksDataSource()
        {
            String selectCommand = @"SELECT Resolution,
                    SectionName,
                    SectionNum,

                    SubSectionName,
                    SubSectionNum,

                    PARAGRAPHNUM,
                    PARAGRAPHNAME,

                    SUBPARAGRAPHNUM,
                    SUBPARAGRAPHNAME,

                    POSITIONNUM,
                    POSITIONNAME,

                    IMPLEMENTATIONDATE,
                    EXCLUSIONDATE,

                    SPECIALMARKCODE

                    from tblVELLABEXSpecialMark where SPECIALMARKCODE is not null order by sortOrder";

            String tableName = "TBLPPSSpecialMark";

            return GetDataSource(selectCommand, tableName);
        }
        #endregion

        #region Лица

        /// <summary>
        /// TARIFF is shown with one decimal place, for example 3 as 3.0 and 12.5 as 12.5.
        /// </summary>
        private void DgvActivityTypes()
        {
            #region Work with table
            dgvDictionary.Columns["PPSACTIVITYTYPECODESHORTNAME"].HeaderText = "Код";
            dgvDictionary.Columns["PPSACTIVITYTYPECODEFULLNAME"].HeaderText = "Вид деятельности";
            dgvDictionary.Columns["BEGINDATE"].HeaderText = "Дата введения";
            dgvDictionary.Columns["RECEXPIREDATE"].HeaderText = "Дата исключения";
            dgvDictionary.Columns["TARIFF"].HeaderText = "Тариф";
            dgvDictionary.Columns["TARIFF"].DefaultCellStyle.Format = "f1";

            printColumns = new string[] {"PPSACTIVITYTYPECODESHORTNAME", "PPSACTIVITYTYPECODEFULLNAME",
                                         "BEGINDATE", "RECEXPIREDATE", "TARIFF"};


            #endregion
        }
        /// <summary>
        /// One row per activity type and tariff link. A type with several tariff periods appears
        /// once per period, each with that period's dates and tariff part1.
        /// </summary>
        private BindingSource GetActivityTypesDataSource()
        {
            return GetDataSource(
                "SELECT atc.PPSACTIVITYTYPECODESHORTNAME, " +
                "atc.PPSACTIVITYTYPECODEFULLNAME, " +
                "m2m.BEGINDATE, " +
                "m2m.ENDDATE AS RECEXPIREDATE, " +
                "t.part1 AS TARIFF " +
                "FROM tblVELLABEXActivityTypeCode atc " +
                "   INNER JOIN tblVELLABEXActivityTypeCode_Tariff m2m ON atc.vellabexActivityTypeCodeId = m2m.vellabexActivityTypeCodeId" +
                "    INNER JOIN tblTariff t ON m2m.tariffId = t.tariffId " +
                "", "tblVELLABEXActivityTypeCode ");

        }
        #endregion

        #region Страхователи

        /// <summary>
        /// PPSORGSTATUSID is hidden but stays loaded, because FillCbFilterOrgStatus finds the
        /// actual status row by it.
        /// </summary>
        private void DgvOrgStatus()
        {
            #region Work with table

            dgvDictionary.Columns["PPSORGSTATUSID"].Visible = false;

            dgvDictionary.Columns["PPSORGCODE"].HeaderText = "Код страхователя";
            dgvDictionary.Columns["PPSORGKINDNUM"].HeaderText = "Номер вида организации";
            dgvDictionary.Columns["PPSORGKINDNAME"].HeaderText = "Наименование вида организации";
            dgvDictionary.Columns["PPSORGDEPARTMENTKINDNUM"].HeaderText = "Номер вида структурного подразделения";
            dgvDictionary.Columns["PPSORGDEPARTMENTKINDNAME"].HeaderText = "Наименование вида структурного подразделения";
            dgvDictionary.Columns["PPSORGSUBKINDNUM"].HeaderText = "Номер подвида организации/ структурного подразделения";
            dgvDictionary.Columns["PPSORGSUBKINDNAME"].HeaderText = "Наименование подвида организации/ структурного подразделения";
            dgvDictionary.Columns["PPSORGTYPENUM"].HeaderText = "Номер типа организации/ структурного подразделения";
            dgvDictionary.Columns["PPSORGTYPENAME"].HeaderText = "Наименование типа организации/ структурного подразделения";
            dgvDictionary.Columns["BEGINDATE"].HeaderText = "Дата введения";
            dgvDictionary.Columns["EXPIREDATE"].HeaderText = "Дата исключения";

            //Выставляю порядок размещения колонок
            dgvDictionary.Columns["PPSORGCODE"].DisplayIndex = 0;
            dgvDictionary.Columns["PPSORGKINDNUM"].DisplayIndex = 1;
            dgvDictionary.Columns["PPSORGKINDNAME"].DisplayIndex = 2;
            dgvDictionary.Columns["PPSORGDEPARTMENTKINDNUM"].DisplayIndex = 3;
            dgvDictionary.Columns["PPSORGDEPARTMENTKINDNAME"].DisplayIndex = 4;
            dgvDictionary.Columns["PPSORGSUBKINDNUM"].DisplayIndex = 5;
            dgvDictionary.Columns["PPSORGSUBKINDNAME"].DisplayIndex = 6;
            dgvDictionary.Columns["PPSORGTYPENUM"].DisplayIndex = 7;
            dgvDictionary.Columns["PPSORGTYPENAME"].DisplayIndex = 8;

            // BEGINDATE and EXPIREDATE are shown but left out of the printout.
            printColumns = new string[] {
                "PPSORGCODE", 
                "PPSORGKINDNUM", 
                "PPSORGKINDNAME",
                "PPSORGDEPARTMENTKINDNUM", 
                "PPSORGDEPARTMENTKINDNAME",
                "PPSORGSUBKINDNUM",
                "PPSORGSUBKINDNAME",
                "PPSORGTYPENUM",
                "PPSORGTYPENAME"
            };
            #endregion

            // The headers are long, so their row height is recomputed after the texts are set.
            dgvDictionary.AutoResizeColumnHeadersHeight();

        }

        /// <summary>
        /// Loaded without a WHERE clause, so every status row is listed, whatever its dates.
        /// </summary>
        private BindingSource GetOrgStatusDataSource()
        {
            String selectCommand = @"SELECT PPSORGSTATUSID,
                    PPSORGCODE,
                    PPSORGKINDNUM,
                    PPSORGKINDNAME,
                    PPSORGDEPARTMENTKINDNUM, 
                    PPSORGDEPARTMENTKINDNAME,
                    PPSORGSUBKINDNUM,
                    PPSORGSUBKINDNAME,

                    PPSORGTYPENUM,
                    PPSORGTYPENAME,
                    BEGINDATE,
                    EXPIREDATE from tblVELLABEXOrgStatus";

            // FillCbFilterOrgStatus reads the table from _dataSet by this exact name.
            String tableName = "TBLPPSORGSTATUS";
            return GetDataSource(selectCommand, tableName);
        }

        #endregion

        #region ОКРБ

        /// <summary>
        /// The raw ACTIVITYTYPECODE_BYUSE column is hidden. The ByUse image column added afterwards
        /// shows it, and the filters still test the raw value.
        /// </summary>
        private void DgvProfession()
        {
            #region Work with dgv
            
            dgvDictionary.Columns["ACTIVITYTYPECODE_BYUSE"].Visible = false;


            dgvDictionary.Columns["ACTIVITYTYPECODE_BYUSE"].HeaderText = "По применению";
            dgvDictionary.Columns["OKRBCODE"].HeaderText = "Код ОКРБ";
            dgvDictionary.Columns["SUBCODE"].HeaderText = "Подкод";
            dgvDictionary.Columns["OKRBNAME"].HeaderText = "Наименование ОКРБ";
            dgvDictionary.Columns["PPSNAME"].HeaderText = "Наименование ППС";
            dgvDictionary.Columns["BEGINDATE"].HeaderText = "Дата введения";
            dgvDictionary.Columns["RECEXPIREDATE"].HeaderText = "Дата исключения";

            lblSearchAim.Text = "Код/наименование";


            // The hidden flag column is still printed, so the printout shows its raw value.
            printColumns = new string[] { "OKRBCODE", "SUBCODE", "OKRBNAME",
                "PPSNAME", "BEGINDATE", "RECEXPIREDATE", "ACTIVITYTYPECODE_BYUSE" };

            #endregion
        }

        /// <summary>
        /// Keeps rows whose begin date is not after the expire date, plus rows with no expire date.
        /// </summary>
        private BindingSource GetProfessionDataSource()
        {
            String selectCommand = "SELECT OKRBCODE, SUBCODE, OKRBNAME, PPSNAME, BEGINDATE, RECEXPIREDATE, ACTIVITYTYPECODE_BYUSE FROM TBLPPSProfession WHERE BEGINDATE <= RECEXPIREDATE OR RECEXPIREDATE IS NULL ";
            String tableName = "TBLPPSProfession";
            return GetDataSource(selectCommand, tableName);
        }

        /// <summary>
        /// The raw IsLeader column is hidden. The leader image column added afterwards shows it,
        /// and searches filter on ISLEADER.
        /// </summary>
        private void DgvOkrb()
        {
            #region Work with table
            dgvDictionary.Columns["IsLeader"].Visible = false;

            dgvDictionary.Columns["IsLeader"].HeaderText = "Руководители";
            dgvDictionary.Columns["OKRBCODE"].HeaderText = "Код профессии";
            dgvDictionary.Columns["OKRBNAME"].HeaderText = "Наименование профессии/должности";
            dgvDictionary.Columns["BEGINDATE"].HeaderText = "Дата введения";
            dgvDictionary.Columns["RECEXPIREDATE"].HeaderText = "Дата исключения";

            dgvDictionary.Columns["OKRBCODE"].DisplayIndex = 0;
            dgvDictionary.Columns["OKRBNAME"].DisplayIndex = 1;
            dgvDictionary.Columns["BEGINDATE"].DisplayIndex = 2;
            dgvDictionary.Columns["RECEXPIREDATE"].DisplayIndex = 3;

            // The raw IsLeader value is printed in place of the image column.
            printColumns = new string[] { "OKRBCODE", "OKRBNAME", "BEGINDATE", "RECEXPIREDATE", "IsLeader" };

            #endregion


            #region Work with searching

            lblSearchAim.Text = "Код/наименование";
            #endregion

            foreach(DataGridViewRow row in dgvDictionary.Rows)
            {
                DateTime dat = (DateTime)row.Cells["BEGINDATE"].Value;
                dat = dat.Date;
                dat.ToShortDateString();
                // Cells whose value prints as empty keep it. Others are replaced by the date part
                // as a short date string in the current culture.
                if (!string.IsNullOrEmpty(row.Cells["BEGINDATE"].Value.ToString()))
                {
                    row.Cells["BEGINDATE"].Value = ((DateTime)row.Cells["BEGINDATE"].Value).Date.ToShortDateString();
                }
                if (!string.IsNullOrEmpty(row.Cells["RECEXPIREDATE"].Value.ToString()))
                {
                    row.Cells["RECEXPIREDATE"].Value = ((DateTime)row.Cells["RECEXPIREDATE"].Value).Date.ToShortDateString();
                }
            }
            // Repaints the grid so the rewritten date cells appear.
            dgvDictionary.Refresh();
        }

        /// <summary>
        /// Same date rule as GetProfessionDataSource: begin not after expire, or no expire date.
        /// </summary>
        private BindingSource GetOkrbDataSource()
        {
            String selectCommand = @"SELECT IsLeader,
                            OKRBCODE, OKRBNAME, BEGINDATE, RECEXPIREDATE
                            from tblVELLABEXProfessionOkrb WHERE BEGINDATE <= RECEXPIREDATE OR RECEXPIREDATE IS NULL";

            String tableName = "tblVELLABEXProfessionOkrb";

            return GetDataSource(selectCommand, tableName);
        }

        #endregion

        #region Профдетали

        /// <summary>
        /// Plain header texts only, with no filter or search for this dictionary.
        /// </summary>
        private void DgvProfDetails()
        {
            #region Work with table

            dgvDictionary.Columns["PROFESSIONDETAILCODE"].HeaderText = "Код";
            dgvDictionary.Columns["PROFESSIONDETAILNAME"].HeaderText = "Наименование производной должности";
            dgvDictionary.Columns["PROFESSIONDETAILTYPE"].HeaderText = "Признак принадлежности к профессии/должности";

            printColumns = new string[] { "PROFESSIONDETAILCODE", "PROFESSIONDETAILNAME", "PROFESSIONDETAILTYPE" };

            #endregion
        }

        /// <summary>
        /// Loaded without a WHERE clause, so every row is listed.
        /// </summary>
        private BindingSource GetProfDetailsDataSource()
        {
            return GetDataSource("SELECT PROFESSIONDETAILCODE, PROFESSIONDETAILNAME, PROFESSIONDETAILTYPE from tblProfessionDetail", "tblProfessionDetail");
        }

        #endregion

        #region Подтипы структурных подразделений

        /// <summary>
        /// Hides the filter panel and lets the columns fill the grid width.
        /// </summary>
        private void DgvOrgSubTypes()
        {
            #region Work with table

            dgvDictionary.Columns["ORGSUBTYPEID"].HeaderText = "Номер подтипа структурного подразделения";
            dgvDictionary.Columns["ORGSUBTYPENAME"].HeaderText = "Наименование подтипа структурного подразделения";

            printColumns = new string[] { "ORGSUBTYPEID", "ORGSUBTYPENAME" };

            splitContainer1.Panel1.Visible = false;

            dgvDictionary.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            // Column 0 is ORGSUBTYPEID, the first column of the query. Under Fill mode the name
            // column takes the remaining width.
            dgvDictionary.Columns[0].Width = 100;
            #endregion
        }

        /// <summary>
        /// Loaded without a WHERE clause, so every row is listed.
        /// </summary>
        private BindingSource GetOrgSubTypesDataSource()
        {
            return GetDataSource("SELECT ORGSUBTYPEID, ORGSUBTYPENAME from tblOrgSubType", "tblOrgSubType");
        }

        #endregion


        #region Статус плательщика






        /// <summary>
        /// The grid here is bound to a DataTable built from PayerStatusForDict objects, so column
        /// names follow that class's properties.
        /// </summary>
        private void DgvStatusHistory()
        {
            #region Work with table

            dgvDictionary.Columns["VELLABEXOrgStatusID"].Visible = false;

            dgvDictionary.Columns["StatusCode"].HeaderText = "Код страхователя";
            dgvDictionary.Columns["StatusFullName"].HeaderText = "Вид, подвид и тип страхователя";
            dgvDictionary.Columns["BeginDate"].HeaderText = "Дата введения кода";
            dgvDictionary.Columns["ExpireDate"].HeaderText = "Дата исключения кода";

            dgvDictionary.Columns["StatusCode"].DisplayIndex = 1;
            dgvDictionary.Columns["StatusFullName"].DisplayIndex = 2;
            dgvDictionary.Columns["BeginDate"].DisplayIndex = 3;
            dgvDictionary.Columns["ExpireDate"].DisplayIndex = 4;


            printColumns = new string[] { "StatusCode", "StatusFullName", "BeginDate", "ExpireDate" };

            // An ExpireDate equal to BaseDTO's null date or DateTime.MinValue is replaced by
            // DBNull, so the cell shows empty instead of a placeholder date.
            foreach (DataGridViewRow row in dgvDictionary.Rows)
            {
                DateTime dat = (DateTime)row.Cells["ExpireDate"].Value;
                if (dat == BaseDTO.DateTime_NullValue || dat == DateTime.MinValue )
                    row.Cells["ExpireDate"].Value = DBNull.Value;
            }

            #endregion

            dgvDictionary.Refresh();
            // No filter or search is offered here, so the top panel is hidden.
            splitContainer1.Panel1.Visible = false;

            // The two text columns get fixed widths of 100 and 350, and Fill mode spreads the rest
            // across the date columns.
            dgvDictionary.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgvDictionary.Columns["StatusCode"].Width = 100;
            dgvDictionary.Columns["StatusFullName"].Width = 350;

            // Widens the form to fit the wider columns.
            this.Width = 750;
        }

        #endregion
        #endregion

        #region Печать

        /// <summary>
        /// Chooses the orientation from the visible width of the print grid. Above 840 the page is
        /// landscape and the grid is widened to 1100, otherwise it is portrait at 840. Example:
        /// visible columns of 900 in total give landscape.
        /// </summary>
        void InstallTableLocalProperties(DataGridView grid)
        {
            int middleSize = 840;
            int bigSize = 1100;
            if (grid.Columns.GetColumnsWidth(DataGridViewElementStates.Visible) > middleSize)
            {

                printPreviewDialog.Document.DefaultPageSettings.Landscape = true;
                grid.Width = bigSize;

            }
            else
            {
                printPreviewDialog.Document.DefaultPageSettings.Landscape = false;
                grid.Width = middleSize;
            }
            // PageSettings margins are in hundredths of an inch, so the top margin is half an
            // inch.
            printDocument.DefaultPageSettings.Margins.Top = 50;
            printDocument.DefaultPageSettings.Margins.Bottom = 30;
            printDocument.DefaultPageSettings.Margins.Left = 30;
            printDocument.DefaultPageSettings.Margins.Right = 30;

            // The title block takes the form's Text, and continuation pages get a header block.
            printProvider = PrintingDataGridViewProvider.Create(printDocument, grid, true, true, true,
            new TitleEndPrintBlock(Text, Color.DarkBlue), null, new HeaderPrintBlock() { Text = "Продолжение" },
            new FooterPrintBlock(), 0, 0);
            printDialog.AllowPrintToFile = true;
            printDialog.AllowCurrentPage = true;
            printDialog.AllowSelection = true;
            printDialog.AllowSomePages = true;
            // Preview opens only after the print dialog is confirmed. A failure while previewing
            // shows a printer-unavailable message.
            if (printDialog.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    printPreviewDialog.ShowDialog(this);
                    // The preview gets a fresh document after it closes, so the next run does not
                    // reuse this one.
                    printPreviewDialog.Document = new PrintDocument();
                }
                catch { MessageBox.Show("Данный принтер недоступен"); }


            }

            // Also replaced when the dialog is cancelled, so the next run starts from an unused
            // document.
            printDocument = new PrintDocument();
        }
        
        /// <summary>
        /// The preview dialog and the printDocument field share one new document, so the settings
        /// PrintModule applies here reach the preview.
        /// </summary>
        private void mnPrintAllRows_Click(object sender, EventArgs e)
        {
            PrintModule printModule = new PrintModule();
            printPreviewDialog.Document = new PrintDocument();
            printDocument = printPreviewDialog.Document;
            printModule.InstallPrintProperties(printPreviewDialog, printDialog, printDocument);
            // PrintModule builds the grid to print from dgvDictionary and printColumns, and that
            // grid, not dgvDictionary, is sized and printed.
            this.InstallTableLocalProperties(printModule.GetDataGridViewForPrintingDictionary(dgvDictionary,
                                                                                              _dictionaryName,
                                                                                              printColumns));
        }

        /// <summary>
        /// The same steps as mnPrintAllRows_Click. The only difference is the extra true argument
        /// to GetDataGridViewForPrintingDictionary.
        /// </summary>
        private void mnPrintSelectedRows_Click(object sender, EventArgs e)
        {
            PrintModule printModule = new PrintModule();
            printPreviewDialog.Document = new PrintDocument();
            printDocument = printPreviewDialog.Document;
            printModule.InstallPrintProperties(printPreviewDialog, printDialog, printDocument);
            // Passes true as the fourth argument, unlike the print-all handler.
            this.InstallTableLocalProperties(printModule.GetDataGridViewForPrintingDictionary(dgvDictionary,
                                                                                              _dictionaryName,
                                                                                              printColumns, true));
        }


        #endregion

        /// <summary>
        /// A combo item. Name is shown through ToString, and Index holds the tail of a filter
        /// expression appended after a column name, not a position. An item without a name shows
        /// an empty text: Mono's combo search fails on a null one.
        /// </summary>
        private class FilterStruct
        {
            public string Index { get; set; }
            public string Name { get; set; }
            public override string ToString()
            {
                return this.Name ?? string.Empty;
            }
        }
    }
}
