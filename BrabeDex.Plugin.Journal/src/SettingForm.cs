/*
 * Backs a settings dialog whose values are read from and written back to the plugin's
 * configuration through FileSetting. SettingForm_Load scales the layout by the screen's vertical
 * scale factor. It then fills each tab from stored settings and writes defaults back for keys that
 * are missing. On the review-items tab, one checkbox is built per configured entry, and each
 * group's 全选 box is kept in step with its children through three suppress flags. butOk_Click saves
 * every tab in a fixed order and closes, while Cancel closes without saving. The ignore-words tab
 * binds a grid to IgnoreClass results, and filtering, searching and deleting all re-query through
 * FindIgnoreDgv.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BrabeDex.Common;
using Founder.Proofread.Log;
using System.Linq;
using System.IO;
using System.Text.RegularExpressions;

namespace BrabeDex.Plugin.Journal
{
    public partial class SettingForm : Form
    {
        /// <summary>
        /// Set just before a child checkbox changes the 全选 box for lpChars, so that
        /// cbChars_CheckedChanged skips its cascade once instead of re-setting every child;
        /// checkChange clears it.
        /// </summary>
        private bool suppressCharsCascade = false;
        /// <summary>
        /// Same one-shot suppress flag as above, for cbKnowledges and lpKnowledges.
        /// </summary>
        private bool suppressKnowledgesCascade = false;
        /// <summary>
        /// Same one-shot suppress flag as above, for cbFormats and lpFormats.
        /// </summary>
        private bool suppressFormatsCascade = false;
        /// <summary>
        /// Items bound to cbIgnoreType: "全部" first, then each distinct non-empty type that
        /// dgvIgnoreWords_RowsAdded sees, in the order the rows arrive.
        /// </summary>
        private List<string> _ignoreType = new List<string>();
        /// <summary>
        /// The last keyword accepted by butSearch_Click; FindIgnoreDgv filters by it only while
        /// tbSearch still shows exactly this text.
        /// </summary>
        private string _searchIgnoreTxt = "";
        /// <summary>
        /// Matches a positive integer without leading zeros: "72" and "300" pass, while "0300",
        /// "0", "-5" and "" fail.
        /// </summary>
        private string pattern = @"^[1-9]\d*$";  //正整数
        /// <summary>
        /// Vertical scale factor taken in SettingForm_Load; 1 until then, so layout code that runs
        /// before Load sees unscaled values.
        /// </summary>
        private float _scaleY = 1f;

        public SettingForm()
        {
            InitializeComponent();
        }

        //确定
        private void butOk_Click(object sender, EventArgs e)
        {
            // Saves in a fixed order: review items, special settings, then server settings; the
            // form closes even if a save step logged an exception.
            SaveReview();
            SaveOtherSettings();
            SaveReviewServer();
            this.Close();
        }

        /// <summary>
        /// 分组窗体内容排序
        /// </summary>
        private void SortFormGroup()
        {
            // Every gap is a multiple of 3 px scaled by _scaleY and truncated, e.g. at _scaleY
            // 1.25 the first panel's top is (int)(3*7*1.25) = (int)26.25 = 26.
            int add = 3;
            int loc = (int)(add * 7 * _scaleY);
            charsPanel.Location = new Point(charsPanel.Location.X, loc);

            // Height is the value FormHandle.GetPanelLocation returns for the filled panel plus
            // 3*3 scaled px (9 at scale 1); it must run after LoadTabReview has added the
            // checkboxes.
            lpChars.Height = BrabeDex.Common.FormHandle.GetPanelLocation(ref lpChars) + (int)(add * 3 * _scaleY);
            // The list goes directly under its header panel; each later group is placed from the
            // previous list's Bottom, so these steps must stay in this order.
            loc = charsPanel.Bottom;
            lpChars.Location = new Point(lpChars.Location.X, loc);

            //知识错误
            loc = lpChars.Bottom + (int)(add * 1 * _scaleY);
            knowledgesPanel.Location = new Point(knowledgesPanel.Location.X, loc);

            lpKnowledges.Height = BrabeDex.Common.FormHandle.GetPanelLocation(ref lpKnowledges) + (int)(add * 3 * _scaleY);
            loc = knowledgesPanel.Bottom;
            lpKnowledges.Location = new Point(lpKnowledges.Location.X, loc);

            //格式错误
            loc = lpKnowledges.Bottom + (int)(add * 1 * _scaleY);
            formatsPanel.Location = new Point(formatsPanel.Location.X, loc);

            lpFormats.Height = BrabeDex.Common.FormHandle.GetPanelLocation(ref lpFormats) + (int)(add * 3 * _scaleY);
            loc = formatsPanel.Bottom;
            lpFormats.Location = new Point(lpFormats.Location.X, loc);
        }

        //载入方法
        private void SettingForm_Load(object sender, EventArgs e)
        {
            //取得缩放值
            _scaleY = BrabeDex.Common.FormHandle.ScaleY(this);
            //设置TabControl高度
            int itemHeight = (int)(tabSetup.ItemSize.Height * _scaleY);
            // Only the tab header height is scaled, e.g. 25 at _scaleY 1.5 becomes 37; the width
            // stays as designed.
            Size itemSize = new Size(tabSetup.ItemSize.Width, itemHeight);
            tabSetup.ItemSize = itemSize;
            this.AutoSize = true;

            Logger.LogAppInfo("tabSetup.ItemSize:" + tabSetup.ItemSize.Height.ToString());
            // LoadTabReview must run before SortFormGroup, because the sizing depends on how many
            // checkboxes each panel holds.
            LoadTabReview();
            SortFormGroup();
            LoadOtherSettings();
            //校对
            LoadTabReviewServer();
            //忽略词条
            LoadTabIgnoreWords();
        }

        // 取消
        private void butCancel_Click(object sender, EventArgs e)
        {
            // Closes without saving. Values some loaders wrote back as defaults during Load, such
            // as "0" for the text type, stay written.
            Close();
        }

        private void tabSetup_SelectedIndexChanged(object sender, EventArgs e)
        {
            // groupBox18 is repositioned only when the special-settings page becomes the selected
            // tab.
            if (tabSetup.SelectedTab.Name.Equals("pageOtherSettings"))
            {
                MoveGroupBox18();
            }
        }

        #region 专项设置

        private void SaveOtherSettings()
        {
            SaveDupChar();
            SaveArticleType();
            SaveImageResolution();
        }

        //查重设置
        private void SaveDupChar()
        {
            // Falls back to 15 when no radio button is checked; LoadDupChar instead falls back to
            // 30 for unrecognised stored values.
            int charNums = 15;
            if (this.radioButton1.Checked)
            {
                charNums = 15;
            }
            else if (this.radioButton2.Checked)
            {
                charNums = 30;
            }
            else if (this.radioButton3.Checked)
            {
                charNums = 50;
            }
            else if (this.radioButton4.Checked)
            {
                charNums = 100;
            }
            FileSetting.SetSystemSetting("DupCharNumber", charNums.ToString());
        }

        //稿件类型设置
        private void SaveArticleType()
        {
            // Book type is stored as "0" and any other state as "1". The reference type is saved
            // from rbtGB even when panel2 is hidden for book type.
            if (this.rdBookType.Checked)
            {
                FileSetting.SetSetting("UserLogin", StringDefinition.ReviewTextTypeKey, "0");
            }
            else
            {
                FileSetting.SetSetting("UserLogin", StringDefinition.ReviewTextTypeKey, "1");
            }

            if (this.rbtGB.Checked)
            {
                FileSetting.SetSetting("UserLogin", StringDefinition.ReviewRefTypeKey, "GB");
            }
            else
            {
                FileSetting.SetSetting("UserLogin", StringDefinition.ReviewRefTypeKey, "other");
            }
        }

        //图片设置
        private void SaveImageResolution()
        {
            string imageSize = tbImageSize.Text;
            // Anything that is not a positive integer, or is longer than five characters, is
            // replaced by 300, e.g. "abc" or "0300" is saved as "300".
            if (!Regex.IsMatch(imageSize, pattern) || imageSize.Length > 5)
            {
                // 不符合正整数类型或者长度过长,恢复默认值
                imageSize = "300";
            }

            FileSetting.SetSystemSetting("resolution", imageSize);

        }

        /// <summary>
        /// 移动groupbox18
        /// </summary>
        private void MoveGroupBox18()
        {
            // The designer starts gbImage hidden, and in that case groupBox18 takes gbImage's slot
            // at y 86; otherwise both stack at y 86 and y 154. All coordinates are scaled by
            // _scaleY.
            if (!this.gbImage.Visible)
            {
                this.groupBox18.Location = new Point((int)(6f * _scaleY), (int)(86f * _scaleY));
            }
            else
            {
                this.gbImage.Location = new Point((int)(6f * _scaleY), (int)(86f * _scaleY));
                this.groupBox18.Location = new Point((int)(6f * _scaleY), (int)(154f * _scaleY));
            }
        }

        private void LoadOtherSettings()
        {
            LoadDupChar();
            LoadArticleType();
            LoadImageResolution();
        }

        //查重设置
        private void LoadDupChar()
        {
            // Only "15", "50" and "100" pick their own buttons; "30", an empty value or anything
            // else selects radioButton2 (30 characters).
            string charNums = FileSetting.GetSystemSetting("DupCharNumber");
            if ("15".Equals(charNums))
            {
                this.radioButton1.Checked = true;
            }
            else if ("50".Equals(charNums))
            {
                this.radioButton3.Checked = true;
            }
            else if ("100".Equals(charNums))
            {
                this.radioButton4.Checked = true;
            }
            else
            {
                this.radioButton2.Checked = true;
            }
        }

        //稿件类型设置
        private void LoadArticleType()
        {
            string type = FileSetting.GetSetting("UserLogin", StringDefinition.ReviewTextTypeKey);
            // Any stored value other than "1", empty included, selects book type and writes "0"
            // back, so the key always holds "0" or "1" after Load.
            if (type.Equals("1"))
            {
                this.rdMagazineType.Checked = true;
                this.rdBookType.Checked = false;
            }
            else
            {
                this.rdMagazineType.Checked = false;
                this.rdBookType.Checked = true;
                FileSetting.SetSetting("UserLogin", StringDefinition.ReviewTextTypeKey, "0");
            }
            // The radio buttons change only for "GB" or "other". An empty value stores "other" and
            // keeps the designer default rbtOther. Any other non-empty value leaves both the
            // designer default and the stored value untouched.
            string refType = FileSetting.GetRefType();
            if (refType.Equals("GB"))
            {
                this.rbtGB.Checked = true;
                this.rbtOther.Checked = false;
            }
            else if (refType.Equals("other"))
            {
                this.rbtGB.Checked = false;
                this.rbtOther.Checked = true;
            }
            else
            {
                if (string.IsNullOrEmpty(refType))
                {
                    FileSetting.SetSetting("UserLogin", StringDefinition.ReviewRefTypeKey, "other");
                }
                //初始化，未设置参考文献类型，默认为非GB格式
            }
        }

        /// <summary>
        /// 图片分辨率设置
        /// </summary>
        private void LoadImageResolution()
        {
            // A missing value shows 300, matching the fallback that SaveImageResolution uses.
            string resolution = FileSetting.GetSystemSetting("resolution");
            if (string.IsNullOrEmpty(resolution))
            {
                resolution = "300";
            }
            this.tbImageSize.Text = resolution;
        }

        #endregion 专项设置

        #region 校对及审校项

        private void SaveReview()
        {
            SaveProofItems();
            SaveReviewTypes();
            SaveKnowledges();
            SaveFormats();
        }

        /// <summary>
        /// 获取选中的类型
        /// </summary>
        /// <param name="panel"></param>
        /// <returns></returns>
        private string GetCheckTypes(FlowLayoutPanel panel)
        {
            // Result is the Name of every checked box in control order, joined by "|": with A and
            // C checked out of A, B, C it is "A|C". It stays null when none is checked.
            string checkTypes = null;
            bool isFrist = true;
            // The foreach casts each child to CheckBox; these panels hold only the checkboxes that
            // LoadGroupBox creates.
            foreach (CheckBox cbox in panel.Controls)
            {
                if (cbox.Checked)
                {
                    if (isFrist)
                    {
                        checkTypes = string.Format(cbox.Name);
                    }
                    else
                    {
                        string value = string.Format("|{0}", cbox.Name);
                        checkTypes += value;
                    }
                    isFrist = false;
                }
            }
            return checkTypes;
        }

        //保存一键审校设置
        private void SaveProofItems()
        {
            try
            {
                // Each save is wrapped separately, so an exception is logged and the remaining
                // groups in SaveReview are still saved.
                string checkTypes = GetCheckTypes(lpItems);
                FileSetting.SetSetting("ReviewProperty", StringDefinition.ItemsCheckKey, checkTypes);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        ///保存字词符号设置
        private void SaveReviewTypes()
        {
            try
            {
                string checkTypes = GetCheckTypes(lpChars);
                FileSetting.SetSetting("ReviewProperty",
                    StringDefinition.CharsCheckKey, checkTypes);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        //保存知识问题设置
        private void SaveKnowledges()
        {
            try
            {
                string checkTypes = GetCheckTypes(lpKnowledges);
                FileSetting.SetSetting("ReviewProperty",
                    StringDefinition.KnowledgesCheckKey, checkTypes);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        //保存格式检查设置
        private void SaveFormats()
        {
            try
            {
                string checkTypes = GetCheckTypes(lpFormats);
                FileSetting.SetSetting("ReviewProperty",
                    StringDefinition.FormatsCheckKey, checkTypes);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        /// <summary>
        /// 载入审校项设置
        /// </summary>
        private void LoadTabReview()
        {
            LoadProofreadItems();
            LoadCharTypes();
            LoadKnowledgeTypes();
            LoadFormatTypes();
        }

        //载入一键审校设置
        private void LoadProofreadItems()
        {
            //读取提供的全部校对项，默认设置不变，将选中的写在配置文件中，检查项目默认指向上面的文本
            string proofItems = FileSetting.GetSetting("ReviewProperty", StringDefinition.ItemsKey);
            // On first run the full item list and the default checked list are written to the
            // configuration, with line breaks and spaces removed.
            if (string.IsNullOrEmpty(proofItems))
            {
                proofItems = StringDefinition.proofreadItemsStr.Replace("\r\n", "").Replace(" ", "");
                string checkItems = StringDefinition.checkProofStr.Replace("\r\n", "").Replace(" ", "");

                string userType = FileSetting.GetUserType();
                // Users whose type is "journal" (any case) get jourCheckProofStr as the default
                // checked set instead of checkProofStr.
                if (userType.ToLower().Equals("journal"))
                {
                    checkItems = StringDefinition.jourCheckProofStr.Replace("\r\n", "").Replace(" ", "");
                }
                FileSetting.SetSetting("ReviewProperty", StringDefinition.ItemsKey, proofItems);
                FileSetting.SetSetting("ReviewProperty", StringDefinition.ItemsCheckKey, checkItems);
            }
            else
            {
                proofItems = proofItems.Replace("\n", "").Replace("\r", "").Replace(" ", "");
            }
            // allTypesList comes from BaseClass.GetError on the cleaned string and decides which
            // checkboxes exist and in what order.
            List<string> allTypesList = BaseClass.GetError(proofItems);

            string checkedTypes = FileSetting.GetSetting("ReviewProperty", StringDefinition.ItemsCheckKey);
            List<string> typesList = new List<string>();
            if (!string.IsNullOrEmpty(checkedTypes))
            {
                checkedTypes = checkedTypes.Replace("\n", "").Replace("\r", "").Replace(" ", "");
                typesList = BaseClass.GetError(checkedTypes);
            }
            else
            {
                //勾选的类型为空，默认勾选适合项目（auto_true）
                checkedTypes = StringDefinition.checkProofStr.Replace("\n", "").Replace("\r", "").Replace(" ", "");

                string userType = FileSetting.GetUserType();
                if (userType.ToLower().Equals("journal"))
                {
                    checkedTypes = StringDefinition.jourCheckProofStr.Replace("\r\n", "").Replace(" ", "");
                }

                typesList = BaseClass.GetError(checkedTypes);
            }

            bool changeFlag = false;
            // Drops checked entries that are no longer offered, both from typesList and from the
            // stored string. For "A|X|B" with X unknown, IndexOf gives 2, the step back gives 1,
            // and 2 chars are removed, giving "A|B". A leading "X|A" loses "X|" and becomes "A".
            for (int i = 0; i < typesList.Count; i++)
            {
                //删除在proofreadItems中不存在的选项
                if (!allTypesList.Contains(typesList[i]))
                {
                    changeFlag = true;
                    int length = typesList[i].Length;
                    int start = checkedTypes.IndexOf(typesList[i]);
                    if (start == 0)
                    {
                        // Math.Min keeps a lone first entry removable: for "X" it removes min(2,
                        // 1) = 1 char, leaving "".
                        checkedTypes = checkedTypes.Remove(start, Math.Min(length + 1, checkedTypes.Length));
                    }
                    else
                    {
                        start -= 1;
                        checkedTypes = checkedTypes.Remove(start, length + 1);
                    }
                    typesList.RemoveAt(i);
                    // Stepping i back after RemoveAt keeps the loop on the element that slid into
                    // position i.
                    i--;
                }
            }
            // The stored checked list is rewritten only when something was pruned.
            if (changeFlag)
            {
                //重新写入用户指定的校对项
                FileSetting.SetSetting("ReviewProperty", StringDefinition.ItemsCheckKey, checkedTypes);
            }

            // proof = true means no minimum label width and no 全选 syncing for this group.
            LoadGroupBox(lpItems, allTypesList, typesList, true);
        }

        //载入字词符号设置
        private void LoadCharTypes()
        {
            //字词符号
            //读取提供的字词符号，默认设置不变，将选中的写在配置文件中，检查项目默认指向上面的文本
            string allReviewTypes = FileSetting.GetSetting("ReviewProperty", StringDefinition.CharsKey);
            if (string.IsNullOrEmpty(allReviewTypes))
            {
                // On first run every char type is written as offered, and checkReview is written
                // as the default checked subset.
                allReviewTypes = StringDefinition.allReviewStr.Replace("\r\n", "").Replace(" ", "");
                string defaultCheckedTypes = StringDefinition.checkReview.Replace("\r\n", "").Replace(" ", "");
                FileSetting.SetSetting("ReviewProperty", StringDefinition.CharsKey, allReviewTypes);
                FileSetting.SetSetting("ReviewProperty", StringDefinition.CharsCheckKey, defaultCheckedTypes);
            }
            else
            {
                allReviewTypes = allReviewTypes.Replace("\n", "").Replace("\r", "").Replace(" ", "");
            }
            List<string> allTypesList = BaseClass.GetError(allReviewTypes);

            string checkedTypes = FileSetting.GetSetting("ReviewProperty", StringDefinition.CharsCheckKey);
            List<string> typesList = new List<string>();
            if (!string.IsNullOrEmpty(checkedTypes))
            {
                checkedTypes = checkedTypes.Replace("\n", "").Replace("\r", "").Replace(" ", "");
                typesList = BaseClass.GetError(checkedTypes);
            }
            else
            {
                // With nothing stored, checkReview is used for display but is only written back if
                // pruning changed it.
                checkedTypes = StringDefinition.checkReview.Replace("\n", "").Replace("\r", "").Replace(" ", "");
                typesList = BaseClass.GetError(checkedTypes);
            }

            bool changeFlag = false;
            for (int i = 0; i < typesList.Count; i++)
            {
                //删除在allTypesList中不存在的选项
                if (!allTypesList.Contains(typesList[i]))
                {
                    changeFlag = true;
                    int length = typesList[i].Length;
                    int start = checkedTypes.IndexOf(typesList[i]);
                    if (start == 0)
                    {
                        checkedTypes = checkedTypes.Remove(start, length + 1);
                    }
                    else
                    {
                        start -= 1;
                        checkedTypes = checkedTypes.Remove(start, length + 1);
                    }
                    typesList.RemoveAt(i);
                    i--;
                }
            }
            if (changeFlag)
            {
                //重新写入用户指定的字词符号
                FileSetting.SetSetting("ReviewProperty", StringDefinition.CharsCheckKey, checkedTypes);
            }
            // 全选 is ticked only when the cleaned checked string equals the full string exactly,
            // same order included. lpChars is still empty here, so the cascade this triggers has
            // no children to set.
            if (allReviewTypes.Equals(checkedTypes))
            {
                cbChars.CheckState = CheckState.Checked;
            }
            // Checkboxes are built after cbChars is set, each with its state assigned before its
            // handler is attached, so loading raises no child events.
            LoadGroupBox(lpChars, allTypesList, typesList);
        }

        //载入知识错误设置
        private void LoadKnowledgeTypes()
        {
            //知识错误
            //读取提供的知识错误，默认设置不变，将选中的写在配置文件中，检查项目默认指向上面的文本
            string allKnowledges = FileSetting.GetSetting("ReviewProperty", StringDefinition.KnowledgesKey);
            List<string> allKnowledgesList;
            if (string.IsNullOrEmpty(allKnowledges))
            {
                //数据库中无：-1
                allKnowledgesList = StringDefinition.historySubject.Concat(StringDefinition.place)
                        .Concat(StringDefinition.citation).Concat(StringDefinition.extraSubject).ToList();
                allKnowledges = string.Join("|", allKnowledgesList);
                FileSetting.SetSetting("ReviewProperty", StringDefinition.KnowledgesKey, allKnowledges);
                FileSetting.SetSetting("ReviewProperty", StringDefinition.KnowledgesCheckKey, allKnowledges);
            }
            else
            {
                allKnowledges = allKnowledges.Replace("\n", "").Replace("\r", "").Replace(" ", "");
            }
            List<string> allTypesList = BaseClass.GetError(allKnowledges);

            string checkedTypes = FileSetting.GetSetting("ReviewProperty", StringDefinition.KnowledgesCheckKey);
            List<string> typesList = new List<string>();
            if (!string.IsNullOrEmpty(checkedTypes))
            {
                checkedTypes = checkedTypes.Replace("\n", "").Replace("\r", "").Replace(" ", "");
                typesList = BaseClass.GetError(checkedTypes);
            }
            else
            {
                // typesList becomes the same list object as allTypesList, so every knowledge box
                // loads checked and the pruning loop finds nothing to remove.
                typesList = allTypesList;
            }

            bool changeFlag = false;
            for (int i = 0; i < typesList.Count; i++)
            {
                //删除在allTypesList中不存在的选项
                if (!allTypesList.Contains(typesList[i]))
                {
                    changeFlag = true;
                    int length = typesList[i].Length;
                    int start = checkedTypes.IndexOf(typesList[i]);
                    if (start == 0)
                    {
                        checkedTypes = checkedTypes.Remove(start, length + 1);
                    }
                    else
                    {
                        start -= 1;
                        checkedTypes = checkedTypes.Remove(start, length + 1);
                    }
                    typesList.RemoveAt(i);
                    i--;
                }
            }
            if (changeFlag)
            {
                //重新写入用户指定的字词符号
                FileSetting.SetSetting("ReviewProperty", StringDefinition.KnowledgesCheckKey, checkedTypes);
            }
            // checkedTypes is null when nothing was stored, and then this comparison is false and
            // 全选 stays as designed.
            if (allKnowledges.Equals(checkedTypes))
            {
                cbKnowledges.CheckState = CheckState.Checked;
            }
            LoadGroupBox(lpKnowledges, allTypesList, typesList);
        }

        //载入格式错误设置
        private void LoadFormatTypes()
        {
            //格式错误
            //读取提供的格式错误，默认设置不变，将选中的写在配置文件中，检查项目默认指向上面的文本
            string allformats = FileSetting.GetSetting("ReviewProperty", StringDefinition.FormatsKey);
            List<string> allFormatsList;
            if (string.IsNullOrEmpty(allformats))
            {
                //数据库中无：-1
                allFormatsList = StringDefinition.formatSubject.ToList();
                allformats = string.Join("|", allFormatsList);
                FileSetting.SetSetting("ReviewProperty", StringDefinition.FormatsKey, allformats);
                FileSetting.SetSetting("ReviewProperty", StringDefinition.FormatsCheckKey, allformats);
            }
            else
            {
                allformats = allformats.Replace("\n", "").Replace("\r", "").Replace(" ", "");
            }
            List<string> allTypesList = BaseClass.GetError(allformats);

            string checkedTypes = FileSetting.GetSetting("ReviewProperty", StringDefinition.FormatsCheckKey);
            List<string> typesList = new List<string>();
            if (!string.IsNullOrEmpty(checkedTypes))
            {
                checkedTypes = checkedTypes.Replace("\n", "").Replace("\r", "").Replace(" ", "");
                typesList = BaseClass.GetError(checkedTypes);
            }
            else
            {
                // As with knowledges, an empty checked list shows every format item checked,
                // sharing the allTypesList object.
                typesList = allTypesList;
            }

            bool changeFlag = false;
            for (int i = 0; i < typesList.Count; i++)
            {
                //删除在allTypesList中不存在的选项
                if (!allTypesList.Contains(typesList[i]))
                {
                    changeFlag = true;
                    int length = typesList[i].Length;
                    int start = checkedTypes.IndexOf(typesList[i]);
                    if (start == 0)
                    {
                        checkedTypes = checkedTypes.Remove(start, length + 1);
                    }
                    else
                    {
                        start -= 1;
                        checkedTypes = checkedTypes.Remove(start, length + 1);
                    }
                    typesList.RemoveAt(i);
                    i--;
                }
            }
            if (changeFlag)
            {
                //重新写入用户指定的字词符号
                FileSetting.SetSetting("ReviewProperty", StringDefinition.FormatsCheckKey, checkedTypes);
            }
            if (allformats.Equals(checkedTypes))
            {
                cbFormats.CheckState = CheckState.Checked;
            }
            LoadGroupBox(lpFormats, allTypesList, typesList);
        }

        /// <summary>
        /// 载入GroupBox内容
        /// </summary>
        /// <param name="panel">指控件</param>
        /// <param name="allTypesList">所有的校对错误类型</param>
        /// <param name="typesList">已选中的校对错误类型</param>
        /// <param name="proof">是否一键审校</param>
        private void LoadGroupBox(FlowLayoutPanel panel, List<string> allTypesList, List<string> typesList, bool proof = false)
        {
            try
            {
                // Rebuilding a panel first drops its old checkboxes, so reloading does not
                // duplicate entries.
                if (panel.Controls.Count != 0)
                {
                    panel.Controls.Clear();
                }

                // If allTypesList is empty, Last() throws; the catch logs it and the panel stays
                // empty because it was already cleared.
                int maxlength = allTypesList.OrderBy(a => a.Length).ToList().Last().Length;
                if (!proof)
                {
                    // Non-proof panels pad to at least 8 characters, the 7-character label length
                    // plus one, so their columns line up.
                    int maxLen = "领导人排序检查".Length + 1;
                    maxlength = maxlength > maxLen ? maxlength : maxLen;
                }

                foreach (string str in allTypesList)
                {
                    var tempCheckBox = new CheckBox();
                    tempCheckBox.AutoSize = true;
                    // The raw entry is the Name, and GetCheckTypes saves Names, so padding on Text
                    // never reaches the configuration.
                    tempCheckBox.Name = str.ToString();
                    tempCheckBox.Size = new Size(78, 16);
                    int nowlength = str.Trim().Length;
                    // Pads with two spaces per missing character to roughly match full-width
                    // glyphs. With maxlength 8 and a 3-character entry the total is (8-3)*2+3 =
                    // 13, i.e. 10 spaces.
                    tempCheckBox.Text = str.PadRight((maxlength - nowlength) * 2 + nowlength, ' ');
                    tempCheckBox.UseVisualStyleBackColor = true;
                    tempCheckBox.Visible = true;

                    if (typesList.Contains(str.ToString()))
                    {
                        tempCheckBox.CheckState = CheckState.Checked;
                    }
                    // One-click items (lpItems) have no 全选 box, so they get no sync handler.
                    if (!panel.Equals(lpItems))
                    {
                        tempCheckBox.CheckedChanged += new EventHandler(cbErrorPattern_CheckedChanged);
                    }
                    panel.Controls.Add(tempCheckBox);
                }
            }
            catch (Exception er)
            {
                Logger.LogException(er);
            }
        }

        //当有至少选中一个时，cbErrorPattern为选中状态
        private void cbErrorPattern_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Any parent other than lpChars or lpKnowledges is treated as lpFormats, which
                // holds because lpItems boxes never get this handler.
                CheckBox box = sender as CheckBox;
                //字词符号
                if (box.Parent.Equals(lpChars))
                {
                    int num = 0;
                    // The flag is raised before cbChars is set. If that set actually flips
                    // cbChars, its handler consumes the flag and returns without cascading back
                    // over the children.
                    suppressCharsCascade = true;
                    foreach (CheckBox checkbox in lpChars.Controls)
                    {
                        if (checkbox.Checked)
                            num++;
                    }
                    // All checked ticks 全选. Otherwise 全选 is cleared and the flag is reset
                    // explicitly, because when cbChars was already unchecked no event fires to
                    // consume it.
                    if (num == lpChars.Controls.Count)
                    {
                        cbChars.CheckState = CheckState.Checked;
                    }
                    else
                    {
                        cbChars.CheckState = CheckState.Unchecked;
                        suppressCharsCascade = false;
                    }
                }
                else if (box.Parent.Equals(lpKnowledges))
                {
                    int num = 0;
                    // Same pattern as the char group: the flag blocks the cascade when this
                    // handler changes cbKnowledges.
                    suppressKnowledgesCascade = true;
                    foreach (CheckBox checkbox in lpKnowledges.Controls)
                    {
                        if (checkbox.Checked)
                            num++;
                    }
                    if (num == lpKnowledges.Controls.Count)
                    {
                        cbKnowledges.CheckState = CheckState.Checked;
                    }
                    else
                    {
                        cbKnowledges.CheckState = CheckState.Unchecked;
                        suppressKnowledgesCascade = false;
                    }
                }
                else
                {
                    int num = 0;
                    // Same pattern for the format group and cbFormats.
                    suppressFormatsCascade = true;
                    foreach (CheckBox checkbox in lpFormats.Controls)
                    {
                        if (checkbox.Checked)
                            num++;
                    }
                    if (num == lpFormats.Controls.Count)
                    {
                        cbFormats.CheckState = CheckState.Checked;
                    }
                    else
                    {
                        cbFormats.CheckState = CheckState.Unchecked;
                        suppressFormatsCascade = false;
                    }
                }
            }
            catch (Exception er)
            {
                Logger.LogException(er);
            }
        }

        //字词符号
        private void cbChars_CheckedChanged(object sender, EventArgs e)
        {
            checkChange(ref suppressCharsCascade, cbChars, lpChars);
        }

        //知识问题
        private void cbKnowledges_CheckedChanged(object sender, EventArgs e)
        {
            checkChange(ref suppressKnowledgesCascade, cbKnowledges, lpKnowledges);
        }

        //格式检查
        private void cbFormats_CheckedChanged(object sender, EventArgs e)
        {
            checkChange(ref suppressFormatsCascade, cbFormats, lpFormats);
        }

        /// <summary>
        /// check is passed by ref so the suppress field itself is cleared. When it is set, the
        /// change came from cbErrorPattern_CheckedChanged and children must not be touched.
        /// </summary>
        private void checkChange(ref bool check, CheckBox box, FlowLayoutPanel panel)
        {
            if (check)
            {
                check = false;
                return;
            }
            // Ticking 全选 sets children one by one. Each child event may briefly untick 全选 (with
            // the flag swallowing that event), and the last child ticks it again, so the group
            // ends fully checked.
            if (box.Checked)
            {
                foreach (CheckBox cbox in panel.Controls)
                {
                    cbox.CheckState = CheckState.Checked;
                }
            }
            else
            {
                foreach (CheckBox cbox in panel.Controls)
                {
                    cbox.CheckState = CheckState.Unchecked;
                }
            }
            // Cleared again in case a child event left the flag set during the loop.
            check = false;
        }

        #endregion 校对及刊校审校项

        #region 本地及服务端设置

        //备份路径浏览
        private void butReviewBakFile_Click(object sender, EventArgs e)
        {
            // Opens Explorer on the path shown in the disabled backup-path box.
            System.Diagnostics.Process.Start("explorer.exe", tbReviewBakFile.Text.Trim());
        }

        //备份设置
        private void butBackupSetting_Click(object sender, EventArgs e)
        {
            Microsoft.Office.Interop.Word.Application word = Core.PluginRibbon._plugIn.GetApplication().CesApplication.Application;
            // The active document is passed only when Word has at least one document open;
            // otherwise null. The path box is refreshed after the dialog closes.
            new BackupSetting(word.Documents.Count > 0 ? word.ActiveDocument : null).ShowDialog();
            tbReviewBakFile.Text = BusinessLogic.ReviewCommonLogic.BackupFolder();
        }

        private void SaveReviewServer()
        {
            SaveProofreadUrl();
            if (cbReviewAuto.Checked)
            {
                // Stored as bool.ToString() text, "True" or "False", which LoadReviewAuto reads
                // back with bool.Parse.
                FileSetting.SetSystemSetting(StringDefinition.AutoUpdateKey, true.ToString());
            }
            else
            {
                FileSetting.SetSystemSetting(StringDefinition.AutoUpdateKey, false.ToString());
            }

            //退出登录
            if (!btReviewLogout.Enabled)
            {
                FileSetting.SetSetting("UserLogin", "ReviewPass", "");
                FileSetting.SetSetting("UserLogin", "userName", "");
                FileSetting.SetSetting("UserLogin", "roleId", "");
                FileSetting.SetSetting("UserLogin", "orgName", "");
            }
        }

        //保存服务器地址
        private void SaveProofreadUrl()
        {
            // A blank address is not saved; a non-blank one is trimmed and passed to
            // WebRecord.AddReviewAddress.
            if (!string.IsNullOrEmpty(tbProofURL.Text.Trim()))
            {
                string proofreadUrl = tbProofURL.Text.Trim();
                WebRecord record = new WebRecord();
                record.AddReviewAddress(proofreadUrl);
            }
        }

        private void LoadTabReviewServer()
        {
            // The backup folder is the one chosen in BackupSetting; it is created if missing so the
            // open-folder button has a folder to open.
            string tempPath = BusinessLogic.ReviewCommonLogic.BackupFolder();
            if (!System.IO.Directory.Exists(tempPath))
            {
                Directory.CreateDirectory(tempPath);
            }
            //备份路径
            tbReviewBakFile.Text = tempPath;
            //load Proofread Url
            LoadProofreadUrl();
            //登录用户ID
            LoadReviewCurrentUserInfo();
            //自动更新
            LoadReviewAuto();
        }

        //读取服务器地址
        private void LoadProofreadUrl()
        {
            string reviewurl = FileSetting.GetSetting("ReviewProperty", "HttpHost");
            if (string.IsNullOrEmpty(reviewurl))
            {
                // With no stored host the box shows the example address; this value is saved on OK
                // only if the box is non-blank.
                tbProofURL.Text = "proofserver.example";
            }
            else
            {
                tbProofURL.Text = reviewurl;
            }
            //设置地址不允许修改，写入配置文件
            string address = FileSetting.GetSetting("ReviewProperty", StringDefinition.IsAddressModifiable);
            // Editing is allowed only when the flag is exactly "1"; any other value disables the
            // box and normalises the flag to "0".
            if (!address.Equals("1"))
            {
                tbProofURL.Enabled = false;
                FileSetting.SetSetting("ReviewProperty", StringDefinition.IsAddressModifiable, "0");
            }
        }

        //我的用户
        private void LoadReviewCurrentUserInfo()
        {
            string userId = FileSetting.GetSetting("UserLogin", "ReviewUser");
            string userName = FileSetting.GetSetting("UserLogin", "userName");
            string orgName = FileSetting.GetSetting("UserLogin", "orgName");
            string validTime = FileSetting.GetSetting("UserLogin", "EndTime");
            //管理员
            string roleId = FileSetting.GetSetting("UserLogin", "roleId");
            Dictionary<string, string> dicRoe = new Dictionary<string, string>()
            {
                {"1", "系统管理员"},
                {"6", "运营管理员"}
            };
            string[] roleNames = { "系统管理员", "运营管理员" };
            // Both dictionary values appear in roleNames, so this is true exactly when roleId is
            // "1" or "6", and such users are shown as never expiring.
            if (dicRoe.ContainsKey(roleId) && roleNames.Contains(dicRoe[roleId]))
            {
                validTime = "永久有效";
            }
            else if (string.IsNullOrEmpty(validTime))
            {
                validTime = "产品已过期";
            }
            // No user name means not logged in: placeholder labels are shown and logout is
            // disabled, which makes SaveReviewServer clear the login keys on OK.
            if (string.IsNullOrEmpty(userName))
            {
                lbReviewId.Text = string.Format("登录用户ID: 无");
                lbReviewName.Text = string.Format("登录用户名: 无");
                lbIndate.Text = string.Format("产品有效期至：");
                btReviewLogout.Enabled = false;
                return;
            }
            string name = userName.Trim();
            // Values are appended to the designer label text, so this runs once per form instance.
            lbReviewId.Text = lbReviewId.Text + userId.Trim();
            lbReviewName.Text = lbReviewName.Text + name;
            // The organisation is appended in full-width brackets unless it is empty or contains
            // "个人".
            if (orgName.IndexOf("个人") < 0 && !string.IsNullOrEmpty(orgName))
            {
                lbReviewName.Text = string.Format("{0}（{1}）", lbReviewName.Text, orgName);
            }
            lbIndate.Text = lbIndate.Text + validTime.Trim();
            btReviewLogout.Enabled = true;
        }

        //自动更新
        private void LoadReviewAuto()
        {
            bool autoUpdate = false;
            string autoUpdateValue = FileSetting.GetSystemSetting(StringDefinition.AutoUpdateKey);

            if (!string.IsNullOrEmpty(autoUpdateValue))
            {
                autoUpdate = bool.Parse(autoUpdateValue);
            }
            else
            {
                // A missing setting defaults to auto-update on and is written back at once.
                autoUpdate = true;
                FileSetting.SetSystemSetting(StringDefinition.AutoUpdateKey, true.ToString());
            }
            cbReviewAuto.Checked = autoUpdate;
        }

        //退出登录
        private void btReviewLogout_Click(object sender, EventArgs e)
        {
            // Raises the logout event with false, then shows the logged-out labels. Disabling the
            // button is what SaveReviewServer checks on OK.
            BrabeDex.Common.BaseClass.OnLoginOut(new BrabeDex.Common.BaseClass.LoginOutEventArgs(false));
            lbReviewId.Text = string.Format("登录用户ID: 无");
            lbReviewName.Text = string.Format("登录用户名: 无");
            lbIndate.Text = string.Format("产品有效期至：");
            btReviewLogout.Enabled = false;
        }

        #endregion 校对设置

        #region 忽略词条管理

        //载入忽略词条dgv
        private void LoadIgnoreDgv()
        {
            try
            {
                // The filter list restarts with only "全部"; binding the grid next raises RowsAdded,
                // which appends each row type before the combo box is bound.
                _ignoreType.Clear();
                _ignoreType.Add("全部");
                // Columns are not generated, so only the designer columns show, bound by
                // DataPropertyName words, type and date.
                dgvIgnoreWords.AutoGenerateColumns = false;
                dgvIgnoreWords.DataSource = IgnoreClass.LoadIgnoreWords();
                dgvIgnoreWords.ClearSelection();
                cbIgnoreType.DataSource = _ignoreType;
                cbIgnoreType.SelectedText = "全部";
            }
            catch (Exception er)
            {
                Logger.LogException(er);
            }
        }

        //查找词条
        private void FindIgnoreDgv(bool update = false)
        {

            try
            {
                dgvIgnoreWords.AutoGenerateColumns = false;
                // Clearing the source first makes the new binding raise RowsAdded again for every
                // row, so new types still reach _ignoreType.
                dgvIgnoreWords.DataSource = null;
                string type = cbIgnoreType.SelectedValue.ToString();
                if (type.Equals("全部"))
                {
                    type = "";
                }
                string text = "";
                // The keyword applies only while the box still shows the last searched word, so
                // text typed without pressing search is ignored.
                if (tbSearch.Text.Equals(_searchIgnoreTxt))
                {
                    text = _searchIgnoreTxt;
                }
                // With no type and no keyword the full list is loaded; otherwise type, keyword and
                // the update flag go to GetSearchTable.
                if (string.IsNullOrEmpty(type) && string.IsNullOrEmpty(text))
                {
                    dgvIgnoreWords.DataSource = IgnoreClass.LoadIgnoreWords();
                }
                else
                {
                    dgvIgnoreWords.DataSource = IgnoreClass.GetSearchTable(type, text, update);
                }
                dgvIgnoreWords.ClearSelection();
            }
            catch (Exception er)
            {
                Logger.LogException(er);
            }
        }

        /// <summary>
        /// 忽略词条管理
        /// </summary>
        private void LoadTabIgnoreWords()
        {
            try
            {
                this.tbSearch.Text = "输入关键词";
                this.tbSearch.ForeColor = Color.DarkGray;
                float scalY = 1f;
                scalY = BrabeDex.Common.FormHandle.ScaleY(this);
                // Row and header heights are scaled, e.g. a 23 px row at 1.25 becomes 28.
                dgvIgnoreWords.RowTemplate.Height = (int)(dgvIgnoreWords.RowTemplate.Height * scalY);
                dgvIgnoreWords.ColumnHeadersHeight = (int)(dgvIgnoreWords.ColumnHeadersHeight * scalY);

                LoadIgnoreDgv();
                // The date column is widened after binding, scaled the same way.
                this.dgvIgnoreWords.Columns["date"].Width = (int)(this.dgvIgnoreWords.Columns["date"].Width * scalY);
                // Centres the all-select box over the Id header cell: with Id 38 wide and the box
                // 15 wide, x = (38-15)/2+2 = 13.
                int dgvx = (dgvIgnoreWords.Columns["Id"].Width - cboxAllSelect.Width) / 2 + 2;
                int dgvy = (dgvIgnoreWords.ColumnHeadersHeight - cboxAllSelect.Height) / 2 + 2;
                cboxAllSelect.Location = new Point(dgvIgnoreWords.Location.X + dgvx, dgvIgnoreWords.Location.Y + dgvy);
            }
            catch (Exception er)
            {
                Logger.LogException(er);
            }
        }

        private void cbIgnoreType_SelectedIndexChanged(object sender, EventArgs e)
        {
            string type = cbIgnoreType.SelectedValue.ToString();
            // The query runs before the keyword is cleared, so a filter change right after a
            // search still uses that keyword once; the box then returns to the placeholder.
            FindIgnoreDgv();
            this.cboxAllSelect.Checked = false;
            this.SetTextForeColor();
            _searchIgnoreTxt = "";
        }

        private void tbSearch_Enter(object sender, EventArgs e)
        {
            // Clears the gray placeholder on focus so the user types into an empty box.
            if (this.tbSearch.Text.Trim().Equals("输入关键词"))
            {
                this.tbSearch.Text = "";
                this.tbSearch.ForeColor = Color.Black;
            }
        }

        private void tbSearch_Leave(object sender, EventArgs e)
        {
            // An empty box regains the placeholder when focus leaves.
            if (string.IsNullOrEmpty(this.tbSearch.Text.Trim()))
            {
                this.SetTextForeColor();
            }
        }

        private void SetTextForeColor()
        {
            // Text is set before the colour, so TextChanged sees the placeholder and leaves it
            // black only until the next line turns it gray.
            this.tbSearch.Text = "输入关键词";
            this.tbSearch.ForeColor = Color.DarkGray;
        }

        private void butSearch_Click(object sender, EventArgs e)
        {
            try
            {
                string type = cbIgnoreType.SelectedValue.ToString();
                string word = this.tbSearch.Text.Trim();

                // A blank keyword shows a warning and leaves the previous search word in place.
                if (string.IsNullOrEmpty(word))
                {
                    Common.MessageBoxEx.Show("请输入待检索词条关键词。", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, false);
                    return;
                }
                else
                {
                    _searchIgnoreTxt = word;
                }

                FindIgnoreDgv();
            }
            catch (Exception er)
            {
                Logger.LogException(er);
            }
        }

        private void butDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // Collects the word and type of every row whose check cell is true; a null cell
                // value converts to false.
                int rowNum = dgvIgnoreWords.Rows.Count;
                List<IgnoreWordsType> deletList = new List<IgnoreWordsType>();
                for (int i = 0; i < rowNum; i++)
                {
                    DataGridViewCheckBoxCell cell = (DataGridViewCheckBoxCell)dgvIgnoreWords.Rows[i].Cells[0];
                    bool check = Convert.ToBoolean(cell.Value);
                    if (check)
                    {
                        IgnoreWordsType data = new IgnoreWordsType();
                        data.IgnorWords = dgvIgnoreWords.Rows[i].Cells["words"].Value.ToString();
                        data.ReviewType = dgvIgnoreWords.Rows[i].Cells["type"].Value.ToString();
                        deletList.Add(data);
                    }
                }
                if (deletList.Count == 0)
                {
                    Common.MessageBoxEx.Show("当前选中待删词条为空，请先勾选。", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, false);
                    return;
                }

                DialogResult res = Common.MessageBoxEx.Show("是否确定删除当前所选词条？",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, false);

                // Anything other than No from the confirmation box goes on to delete.
                if (res == DialogResult.No)
                {
                    return;
                }
                IgnoreClass.DeleteReviewIgnore(deletList);
                // Unticking all-select also clears the check cells through its handler before the
                // grid is re-queried with update set to true.
                this.cboxAllSelect.Checked = false;
                FindIgnoreDgv(true);
            }
            catch (Exception er)
            {
                Logger.LogException(er);
            }
        }

        //全选
        private void cboxAllSelect_CheckedChanged(object sender, EventArgs e)
        {
            // Copies the all-select state into the check cell of every row currently in the grid.
            int rowNum = dgvIgnoreWords.Rows.Count;
            bool checkedAll = this.cboxAllSelect.Checked;
            for (int i = 0; i < rowNum; i++)
            {
                DataGridViewCheckBoxCell cell = (DataGridViewCheckBoxCell)dgvIgnoreWords.Rows[i].Cells[0];
                bool check = Convert.ToBoolean(cell.Value);
                cell.Value = checkedAll;
            }
        }

        private void dgvIgnoreWords_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // The grid is read-only, so the check column is toggled here by hand on each
                // content click.
                if (e.ColumnIndex == 0)
                {
                    DataGridViewCheckBoxCell cell = (DataGridViewCheckBoxCell)dgvIgnoreWords.Rows[e.RowIndex].Cells[0];
                    bool check = Convert.ToBoolean(cell.Value);
                    cell.Value = !check;
                }
                else if (e.ColumnIndex == 4)
                {
                    IgnoreWordsType data = new IgnoreWordsType();
                    data.IgnorWords = dgvIgnoreWords.Rows[e.RowIndex].Cells["words"].Value.ToString();
                    data.ReviewType = dgvIgnoreWords.Rows[e.RowIndex].Cells["type"].Value.ToString();
                    string str = string.Format("是否确定删除“{0}”词条？", data.IgnorWords);
                    DialogResult dialogResult = Common.MessageBoxEx.Show(str, MessageBoxButtons.YesNo,
                                     MessageBoxIcon.Question, false);

                    if (dialogResult == DialogResult.No)
                    {
                        dgvIgnoreWords.ClearSelection();
                        return;
                    }

                    List<IgnoreWordsType> deletList = new List<IgnoreWordsType>();
                    deletList.Add(data);
                    IgnoreClass.DeleteReviewIgnore(deletList);
                    FindIgnoreDgv(true);
                }
                else
                {
                    // Clicks on text cells only clear the selection.
                    dgvIgnoreWords.ClearSelection();
                }
            }
            catch (Exception er)
            {
                Logger.LogException(er);
            }
        }

        //加载忽略词条类别
        private void dgvIgnoreWords_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            int startIndex = e.RowIndex;
            int num = e.RowCount;
            // Adds each new non-empty type once; the first empty type stops processing of the
            // remaining rows in this batch.
            for (int i = startIndex; i < startIndex + num; i++)
            {
                string type = dgvIgnoreWords.Rows[i].Cells["type"].Value.ToString();
                if (string.IsNullOrEmpty(type))
                {
                    return;
                }
                if (!_ignoreType.Contains(type))
                {
                    _ignoreType.Add(type);
                }
            }
        }

        private void tbSearch_TextChanged(object sender, EventArgs e)
        {
            // Any text other than the placeholder is shown in black.
            if (!this.tbSearch.Text.Trim().Equals("输入关键词"))
            {
                this.tbSearch.ForeColor = Color.Black;
            }
        }

        private void tbSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter runs the same path as the search button.
            if (Keys.Return == e.KeyCode)
            {
                this.butSearch_Click(null, null);
            }
        }

        #endregion 忽略词条管理

        private void rdBookType_CheckedChanged(object sender, EventArgs e)
        {
            // The GB/other choice (panel2) is hidden for book type.
            if (this.rdBookType.Checked)
                panel2.Visible = false;
        }

        private void rdMagazineType_CheckedChanged(object sender, EventArgs e)
        {
            // The GB/other choice is shown only for magazine type.
            if (this.rdMagazineType.Checked)
                panel2.Visible = true;
        }
    }
}
