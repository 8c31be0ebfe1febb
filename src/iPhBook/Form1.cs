/*
 * Shows the device's Pocket Outlook contacts in three side-by-side panes: categories (pane 0), the
 * contacts of the chosen category (pane 1) and the details and actions of one contact (pane 2).
 * Every pane is painted into one offscreen bitmap three screens wide, and the horizontal offset
 * s_x picks which part of it is copied to the screen. timer1 slides s_x toward ListNo times the
 * screen width and runs the kinetic scrolling that the mouse and key handlers start through the
 * shared per-pane arrays Addr, ItemTopIndex, SelectedItemOffset and s_y. Form1_Load must read
 * init.txt first; on the first activation ChangeSkin loads the skin images and then AddrInit loads
 * the contacts, because row heights come from the skin bitmaps. Closing writes the settings back
 * to init.txt.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.Diagnostics;
using System.Runtime.InteropServices;

using Microsoft.WindowsMobile.PocketOutlook;
using Microsoft.WindowsMobile.Telephony;
using Microsoft.WindowsCE.Forms;


namespace iPhBook
{
    public class Form1 : Form {

	/// <summary>
	/// Folder of the running assembly; Loading.png, init.txt and the three default skin folders are
	/// all resolved against it.
	/// </summary>
	static string AppPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);

	/// <summary>
	/// Native call into CoreDll; Form1_Activated calls it with a zero handle and 0 each time the
	/// form is activated.
	/// </summary>
	[DllImport("CoreDll.DLL", EntryPoint = "ImmSetOpenStatus", SetLastError = true)]
	private static extern int WCE_ImmSetOpenStatus(IntPtr hMMC, int fOpen);
	
	//スレッド関数
	//グループ全てを取得する
	public void ThreadProc()
	{
            // Rebuilds pane 0 from the category strings of every contact. Comma-separated lists
            // are split, each part is trimmed and kept once, the names are sorted, and an
            // all-contacts entry is put in front. For example, contacts tagged "Work, Friends" and
            // "Friends" give [Friends, Work] after sorting, and [All Contacts, Friends, Work]
            // after the insert.
            Addr[0].Clear();
            string category;

            List<string> categories = new List<string>();

            // The session is opened for this one scan and disposed at the end of it. Every contact
            // in the store is visited, so the cost grows with the whole address book.
            OutlookSession outlook = new OutlookSession();
            ContactCollection myCollection = outlook.Contacts.Items;

            // acnt_a holds the size of the whole contact store, not the number of categories
            // found.
            acnt_a = myCollection.Count;

            foreach (Contact contact in myCollection)
            {
                category = contact.Categories;
                // The duplicate check is a linear search over the names collected so far, which is
                // fine for the small number of categories a store usually has.
                if (category.IndexOf(',') >= 0)
                {
                    foreach (string item in category.Split(','))
                    {
                        bool flag = true;

                        // Trimming makes "Work" and " Work" count as one category. That matches
                        // ThreadProc2, which trims each part before comparing.
                        string i = item.Trim();
                        foreach (string j in categories)
                        {
                            if (j == i)
                            {
                                flag = false;
                                break;
                            }
                        }
                        if (flag)
                        {
                            categories.Add(i);
                        }
                    }
                }
                else
                {
                    // A contact with no category gives an empty string here. It is added once like
                    // any other name and then dropped by the IsNullOrEmpty test below.
                    bool flag = true;

                    category = category.Trim();
                    foreach (string i in categories)
                    {
                        if (i == category)
                        {
                            flag = false;
                            break;
                        }
                    }
                    if (flag)
                    {
                        categories.Add(category);
                    }
                }
            }
            // The session is closed before the rows are built, because nothing after this point
            // reads contacts.
            outlook.Dispose();
            // The sort runs before the insert, so the all-contacts entry stays at index 0 whatever
            // its text. ThreadProc2 relies on index 0 meaning "no filter".
            categories.Sort();
            // The label follows the language chosen in Form1_Load. ThreadProc2 compares category
            // names only for rows other than index 0, so this text is never matched against a
            // contact.
            categories.Insert(0, language == Language.Japanese ? "すべての連絡先" : "All Contacts");
                
            foreach(string name in categories)
            {
                // Empty names are skipped here, so uncategorised contacts appear only under the
                // all-contacts row.
                if (!string.IsNullOrEmpty(name))
                {
                    // The category name goes into whichever name field gpaint prints first for the
                    // current order. ThreadProc2 and the pane titles read that same field back, so
                    // the two must stay in step.
                    AddressBook abook = new AddressBook(ref NameSort);
                    if (nameorder == Order.First_Last)
                        abook.FirstName = name;
                    else
                        abook.LastName = name;
                    // The '@' placeholders only mark these as group rows. AddrSort never touches
                    // pane 0, so these values stay as they are.
                    abook.Furigana = "@";
                    // Row height comes from the skin's normal row image, so ChangeSkin must have
                    // loaded Grid_Image before this runs.
                    abook.Height = Grid_Image.Height;
                    abook.POIndex = 0;
                    abook.TelType = 0;
                    abook.IndexChar = '@';
                    Addr[0].Add(abook);
                }
            }
            // The count, scroll top and selection of pane 0 are reset together, so any earlier
            // group selection is lost. AddrInit restores it from init_group_no afterwards.
            ItemCounts[0] = Addr[0].Count;
            ItemTopIndex[0] = 0;
            SelectedItemOffset[0] = 0;
	}

	//全連絡先を取得する
	public void ThreadProc2()
	{
            // Thumbnails belong to the rows, so they are disposed before the list is cleared and
            // replaced.
            foreach (AddressBook a in Addr[1])
                if (a.PhotoImage != null) a.PhotoImage.Dispose();
            Addr[1].Clear();
            // Contacts are loaded only when the selected group row exists. Otherwise Addr[1] stays
            // empty and its count becomes 0.
            if (ItemTopIndex[0] + SelectedItemOffset[0] < ItemCounts[0])
            {
                OutlookSession outlook = new OutlookSession();
                ContactCollection myCollection = outlook.Contacts.Items;

                acnt_a = myCollection.Count;
                string category = "";
                try
                {
                    // The category name is read from the same field ThreadProc wrote it to. If the
                    // selection is -1 or out of range, the catch falls back to row 0, the
                    // all-contacts row.
                    category = nameorder == Order.First_Last ? Addr[0][ItemTopIndex[0] + SelectedItemOffset[0]].FirstName : Addr[0][ItemTopIndex[0] + SelectedItemOffset[0]].LastName;
                }
                catch
                {
                    category = nameorder == Order.First_Last ? Addr[0][0].FirstName : Addr[0][0].LastName;
                }

                bool useGroup = false;
                try
                {
                    // Row 0 is the all-contacts entry, so only a later row turns filtering on. For
                    // example, top 0 with offset 2 filters by the third row's name.
                    useGroup = ItemTopIndex[0] + SelectedItemOffset[0] > 0;
                }
                catch
                {
                    useGroup = false;
                }
                // index counts every contact in store order, including those the filter skips.
                // Each row's POIndex is therefore its position in outlook.Contacts.Items, which
                // PIMRead uses to fetch the contact again.
                int index = 0;

                foreach (Contact contact in myCollection)
                {
                    // Matching is exact on each trimmed, comma-separated part. A contact in "Work,
                    // Friends" is found under either name.
                    if (useGroup && !Array.Exists(contact.Categories.Split(','), c => c.Trim() == category))
                    {
                        index++;
                        continue;
                    }
                    AddressBook abook = new AddressBook(ref NameSort);

                    // A contact with neither first nor last name is shown and sorted by its
                    // nickname, placed in FirstName.
                    if (contact.FirstName.Length == 0 && contact.LastName.Length == 0)
                    {
                        abook.FirstName = contact.Nickname;
                        abook.LastName = "";
                        abook.Furigana = contact.Nickname;
                    }
                    else
                    {
                        abook.FirstName = contact.FirstName;
                        abook.LastName = contact.LastName;
                        // Furigana is the sort and index key. In last-first order it uses the
                        // reading fields unless init_yomi_not_use is set; in first-last order it
                        // uses the plain names.
                        if (nameorder == Order.Last_First)
                        {
                            if (init_yomi_not_use)
                                abook.Furigana = contact.LastName + " " + contact.FirstName;
                            else
                                abook.Furigana = contact.YomiLastName + " " + contact.YomiFirstName;
                        }
                        else
                        {
                            abook.Furigana = contact.FirstName + " " + contact.LastName;
                        }
                    }

                    if (UsePicture)
                    {
                        if (contact.Picture != null)
                        {
                            try
                            {
                                int w = contact.Picture.Width;
                                int h = contact.Picture.Height;
                                double rate;
                                // Images wider than 4:3 are scaled to a width of 4/3 of the usable
                                // height, and the rest are scaled to that height. Example with a
                                // row 60 high and margin 2: a 120x60 picture gives 90 > 60, so
                                // rate = 56/3*4/120 ≈ 0.622 and the thumbnail is 75x37. A 60x80
                                // picture gives 45 <= 80, so rate = 56/80 = 0.7 and the result is
                                // 42x56.
                                if (w / 4 * 3 > h)
                                    rate = ((double)(Grid_Image.Height - skin_picture_margin * 2)) / 3 * 4 / w;
                                else
                                    rate = ((double)(Grid_Image.Height - skin_picture_margin * 2)) / h;
                                // The thumbnail is a new bitmap owned by the row. It is freed at
                                // the start of the next ThreadProc2 call.
                                abook.PhotoImage = new Bitmap((int)Math.Round(w * rate), (int)Math.Round(h * rate));
                                Graphics g2 = Graphics.FromImage(abook.PhotoImage);
                                Rectangle crect = new Rectangle(0, 0, (int)Math.Round(w * rate), (int)Math.Round(h * rate));
                                g2.DrawImage(contact.Picture, crect, new Rectangle(0, 0, contact.Picture.Width, contact.Picture.Height), GraphicsUnit.Pixel);
                                g2.Dispose();
                            }
                            catch { }
                        }
                        else
                        {
                            abook.PhotoImage = null;
                        }
                    }

                    // CorpFurigana is the key AddrSort uses when NameSort is false. In Japanese it
                    // is the company reading, unless readings are turned off.
                    if (language == Language.Japanese)
                    {
                        if (init_yomi_not_use)
                        {
                            abook.CorpFurigana = contact.CompanyName;
                        }
                        else
                        {
                            abook.CorpFurigana = contact.YomiCompanyName;
                        }
                    }
                    else
                    {
                        abook.CorpFurigana = contact.CompanyName;
                    }
                    // An empty key is replaced by a single space, because AddrSort reads the first
                    // character of these strings and would fail on an empty one.
                    if (abook.CorpFurigana.Length == 0) abook.CorpFurigana = " ";


                    if (abook.Furigana.Length == 0) abook.Furigana = " ";
                    abook.Corpolation = contact.CompanyName;
                    // index is increased only for kept contacts here and in the skip branch above,
                    // so it always equals the contact's position in the full collection.
                    abook.POIndex = index;
                    index++;
                    abook.TelType = 0;
                    Addr[1].Add(abook);
                    acnt = Addr[1].Count;
                }
                outlook.Dispose();
            }
            // Resets the scroll and selection of pane 1 and clears the loading flags. Callers must
            // still run AddrSort to set row heights and index characters.
            ItemCounts[1] = Addr[1].Count;
            ItemTopIndex[1] = 0;
            SelectedItemOffset[1] = 0;
            // POLoading and workflag are only set to false here and not read in this file.
            POLoading = false;
            workflag = false;
	}

	
	
	
	private int XCRAWL_KEYCODE = 131; // XScale Crawlのスクロールボタンのキーコード
	/// <summary>
	/// Makes the skin and contact loading in Form1_Activated run only once, on the first
	/// activation.
	/// </summary>
	private bool initflag = true;
	/// <summary>
	/// True when no pane slide is running. While false, timer1 moves s_x step by step, gpaint only
	/// copies the existing offscreen image, and input handlers ignore pointer and scroll input.
	/// </summary>
	private bool exflag = true;
	/// <summary>
	/// Set while the XCRAWL key is held down (see Form1_KeyDown and Form1_KeyUp). It picks the same
	/// branch as two device types in the arrow-key handling.
	/// </summary>
	private bool m_scrollFlag;
	

        public bool scVGA = false;//VGAか
        public bool scSQ = false;//SQか
        //スキン設定
        public int scrollh = 40;
        /// <summary>
        /// The skin_ fields below are defaults. ChangeSkin overwrites any of them that skin.txt
        /// names.
        /// </summary>
        public string skin_fontname = "Tahoma";

        /// <summary>
        /// The "true"/"false" strings are turned into the Use* booleans by ChangeSkin with
        /// bool.Parse, so skin files must use those words.
        /// </summary>
        public string skin_show_picture = "false";
        public string skin_abs_show_picture = "true";
        /// <summary>
        /// Space kept around photo thumbnails. It is taken twice from the available height when a
        /// picture is scaled.
        /// </summary>
        public int skin_picture_margin = 2;

        public int skin_fontsize = 8;
        public int skin_telno_fontsize = 8;

        /// <summary>
        /// Layout offsets in skin pixels. Vertical ones are divided by the 'offset' factor in
        /// gpaint, so they are halved on non-VGA screens.
        /// </summary>
        public int skin_address_left = 8;
        public int skin_left_margin = 0;
        public int skin_name_top = 8;
        public int skin_prof_name_top = 24;
        public int skin_furigana_top = 15;

        /// <summary>
        /// String flags that pick whether readings and company names show in the list (pane 1) and
        /// on the profile (pane 2).
        /// </summary>
        public string skin_use_furigana = "false";
        public string skin_use_prof_furigana = "true";

        public string skin_use_corp = "false";
        public string skin_use_prof_corp = "true";

        public int skin_furigana_fontsize = 9;

        public int skin_telno_top = 10;
        public int skin_corp_top = 72;
        public int skin_corp_fontsize = 5;

        public int skin_index_fontsize = 10;

        public int skin_menu_fontsize = 12;
        public int skin_back_fontsize = 8;

        public int skin_label_top = 2;
        public int skin_label_left = 8;
        public int skin_label_fontsize = 9;

        /// <summary>
        /// Horizontal layout of detail rows: number start, number width used for truncation, and
        /// the right edge the label text is aligned to.
        /// </summary>
        public int skin_telno_left = 100;
        public int skin_telno_width = 320;
        public int skin_tellabel_right = 120;

        /// <summary>
        /// Colour channels 0 to 255. ChangeSkin fills them from six hex digits such as "FF8000",
        /// giving 255, 128 and 0.
        /// </summary>
        public int skin_normal_color_r = 17;
        public int skin_normal_color_g = 17;
        public int skin_normal_color_b = 17;

        public int skin_selected_color_r = 255;
        public int skin_selected_color_g = 255;
        public int skin_selected_color_b = 255;

        public int skin_label_color_r = 255;
        public int skin_label_color_g = 255;
        public int skin_label_color_b = 255;

        public int skin_reverse_color_r = 255;
        public int skin_reverse_color_g = 255;
        public int skin_reverse_color_b = 255;

        public int skin_index_color_r = 68;
        public int skin_index_color_g = 68;
        public int skin_index_color_b = 68;

        public int skin_reverse_index_color_r = 204;
        public int skin_reverse_index_color_g = 204;
        public int skin_reverse_index_color_b = 204;


        /// <summary>
        /// telexec adds these before the target when it builds the launch arguments. A mail header
        /// that contains %1 is used as a template instead.
        /// </summary>
        public string skin_tel_header = "tel:";
        public string skin_mail_header = "mailto:";
        public string skin_web_header = "";
        public string skin_sms_header = "";

        /// <summary>
        /// Programs telexec starts with the built arguments. When the matching one is empty, the
        /// arguments themselves are started.
        /// </summary>
        public string skin_tel_app = "";
        public string skin_mail_app = "";
        public string skin_web_app = "";
        public string skin_sms_app = "";

        /// <summary>
        /// telexec replaces %ADDRESS% with the escaped address and starts the map program with the
        /// result.
        /// </summary>
        public string skin_search_map_query = "-URL \"?action=locn&view=mapv&a=%ADDRESS%\"";
        public string skin_search_map_app = "\\Program Files\\GoogleMaps\\GoogleMaps.exe";


        /// <summary>
        /// Set to 3 whenever skin.txt exists, and then overwritten by its Version key. The
        /// detail-pane hit test in Form1_MouseDown only runs when this is 3.
        /// </summary>
        private int skin_version = 1;

        /// <summary>
        /// Relative placeholders; Form1_Load rebuilds all three under AppPath. ChangeSkin picks one
        /// by screen width.
        /// </summary>
        public string default_skin_path_vga = "\\iPhBook_Skin_v3";
        public string default_skin_path_qvga = "\\iPhBook_Skin_v3_qvga";
        public string default_skin_path_square = "\\iPhBook_Skin_v3_square";

        //設定
        public string init_skin_path = "\\My Documents\\iPhBook";
        /// <summary>
        /// The init_ fields are read from init.txt in Form1_Load and written back by SaveSettings.
        /// </summary>
        public bool init_auto_close = true;
        /// <summary>
        /// Key codes are kept as ints and stored in init.txt as hexadecimal.
        /// </summary>
        public int init_up_key = (int)Keys.Up;
        public int init_down_key = (int)Keys.Down;
        public int init_enter_key;
        public int init_back_key;
        /// <summary>
        /// Divisor for the swipe threshold: a horizontal drag must cover more than ClientSize.Width
        /// / init_lr_sense pixels, which is 80 on a 240-wide screen with the default 3.
        /// </summary>
        public int init_lr_sense = 3;
        public Form1.DeviceType init_use_device = Form1.DeviceType.Other;
        /// <summary>
        /// Amount removed from the fling velocity on each timer tick. Larger values stop the scroll
        /// sooner.
        /// </summary>
        public int init_autostop_sense = 4;
        /// <summary>
        /// At 2 or more gpaint draws the letter strip on the right of the list. At 3 AddrSort folds
        /// index characters into coarse groups.
        /// </summary>
        public int init_scroll_bar_type = 2;
        /// <summary>
        /// 1 makes AddrInit open the contact list (pane 1) at start instead of the group list.
        /// </summary>
        public int init_select_group = 1;
        public bool init_help_mode = true;
        public string init_mail_account = "";
        /// <summary>
        /// Restored top row of pane 1. It is used only if it is below the loaded contact count.
        /// </summary>
        public int init_item_location;
        /// <summary>
        /// Restored absolute group row. AddrInit uses it as a selection offset only when it is
        /// below the group count.
        /// </summary>
        public int init_group_no;
        public bool init_use_willcom03;
        public bool init_use_wzero3es;
        public bool init_use_wzero3;
        public bool init_use_sbm;
        public int init_ime_type;
        public int init_ime_mode;
        public int init_name_order;
        /// <summary>
        /// When true, sort keys use the plain name and company fields instead of the reading
        /// fields.
        /// </summary>
        public bool init_yomi_not_use;
        public int help_page;

        /// <summary>
        /// Chooses which name field is shown first and which field holds a group row's name.
        /// </summary>
        public Form1.Order nameorder;
        public Form1.Language language;

        /// <summary>
        /// Fling velocities in pixels per tick for the lists (scroll_length) and the detail pane
        /// (sel_scroll_length). They are set on mouse up and reduced by timer1.
        /// </summary>
        public int scroll_length;
        public int sel_scroll_length;
        public int dial_flag;
        public string dial_char = "";
        /// <summary>
        /// Set while loading or while another program or dialog is being started. Nothing in this
        /// file reads it.
        /// </summary>
        public bool workflag;
        public bool kanpa;
        public bool notifyicon = true;
        /// <summary>
        /// Set by Form1_Resize when the screen is not at 0 degrees. Only CheckOrientation reads it.
        /// </summary>
        public bool orientationChanged;
        public int ListLoad;
        public bool back_flag;
        public int LastUpY;
        public bool pressflag;
        /// <summary>
        /// Throttle flag for gpaint. It is set when a render is skipped or running and cleared at
        /// the end of a render.
        /// </summary>
        public bool draw;
        /// <summary>
        /// Cleared when ThreadProc2 finishes.
        /// </summary>
        public bool POLoading = true;
        public bool FirstStart = true;
        /// <summary>
        /// Tick count of the last full render, used by gpaint to limit rendering to about once
        /// every 30 ms.
        /// </summary>
        public int OldTime = Environment.TickCount;
        public bool Loading = true;

	/// <summary>
	/// Rows per pane, indexed by ListNo: 0 holds the groups from ThreadProc and 1 the contacts from
	/// ThreadProc2. gpaint draws only indexes 0 and 1.
	/// </summary>
	private List<AddressBook>[] Addr = new List<AddressBook>[3];
        /// <summary>
        /// Detail actions of the open contact: Ad holds numbers, mail and web, Ad3 short-message
        /// targets, Ad2 postal addresses. They are drawn, hit-tested and indexed by
        /// SelectedActionIndex in the order Ad, Ad3, Ad2.
        /// </summary>
        private List<Address> Ad = new List<Address>();
        private List<Address> Ad3 = new List<Address>();
        private List<Address> Ad2 = new List<Address>();
	/// <summary>
	/// Scratch list holding only the rows visible in the pane being drawn. gpaint refills and
	/// clears it for each pane.
	/// </summary>
	private List<AddressBook> adr_copy = new List<AddressBook>();

	/// <summary>
	/// Letters shown on the right-edge strip of each pane. AddrSort fills them for pane 1 only.
	/// </summary>
	private List<char>[] scroll_index = new List<char>[3];
	/// <summary>
	/// For each letter in scroll_index, the Addr index of the first row with that letter.
	/// Form1_MouseMove jumps ItemTopIndex there.
	/// </summary>
	private List<int>[] scroll_index_no = new List<int>[3];
	
	
	
	//オフスクリーン
	private Bitmap Off_Image;
	/// <summary>
	/// Prebuilt image of the detail pane, one screen wide and two screens high. PIMRead draws it
	/// and gpaint copies it shifted by sel_pos_y.
	/// </summary>
	private Bitmap Off_Image2;
	
	//イメージ系
	private Bitmap Back_Image;
	/// <summary>
	/// Normal row image. Its height is the base row height everywhere, and ChangeSkin copies it
	/// into scrollh.
	/// </summary>
	private Bitmap Grid_Image;
	/// <summary>
	/// Row image for the highlighted (selected) row.
	/// </summary>
	private Bitmap Grid_Image2;
	/// <summary>
	/// Index band drawn above the first row of each letter group. Its height is added to such rows
	/// by AddrSort.
	/// </summary>
	private Bitmap Grid_Image3;
	/// <summary>
	/// Title bar image. Its height is the top offset below which list and detail content start, and
	/// it is taken off pointer coordinates.
	/// </summary>
	private Bitmap Grid_Image4;
	/// <summary>
	/// Title bar for panes 1 and 2, taken from bar2.png when present and otherwise from bar.png.
	/// </summary>
	private Bitmap Grid_Image5;
	/// <summary>
	/// Placeholder photo. No_Photo_Image2 is the copy scaled to the title bar height, and its width
	/// sets the photo column on the detail pane.
	/// </summary>
	private Bitmap No_Photo_Image;
	private Bitmap No_Photo_Image2;

	/// <summary>
	/// Frame pieces for detail rows: top, middle and bottom, each with a round or square end.
	/// PIMRead uses the _W set to draw every row, and gpaint draws the _B set over the selected
	/// row.
	/// </summary>
	private Bitmap Sel_Top_Round_Image_W;
	private Bitmap Sel_Top_Round_Image_B;
	private Bitmap Sel_Top_Square_Image_W;
	private Bitmap Sel_Top_Square_Image_B;
	private Bitmap Sel_Middle_Normal_Image_W;
	private Bitmap Sel_Middle_Normal_Image_B;
	private Bitmap Sel_Bottom_Round_Image_W;
	private Bitmap Sel_Bottom_Round_Image_B;
	private Bitmap Sel_Bottom_Square_Image_W;
	private Bitmap Sel_Bottom_Square_Image_B;
	/// <summary>
	/// Splash image, loaded on first use by gpaint2 and then kept.
	/// </summary>
	private Bitmap LoadImage;
	
	//描画
	private Graphics g;
	
	//iPod画面切り替え
	private int s_x;
	/// <summary>
	/// Current pane: 0 groups, 1 contacts, 2 details. s_x is animated toward ListNo times the
	/// screen width.
	/// </summary>
	private int ListNo = 1;
	
	//Bitmapのシフト位置
	private int[] s_y = new int[3];

	//よみがなのインデックス切り替え
	public bool NameSort = true;


	/// <summary>
	/// Index of the row drawn at the top of each pane. Selection is kept as an offset from it, so
	/// the absolute row is ItemTopIndex + SelectedItemOffset.
	/// </summary>
	public int[] ItemTopIndex = new int[3];
	public int[] ItemCounts = new int[3];

	/// <summary>
	/// Offset of the selected row from the top row. -1 means nothing is selected.
	/// </summary>
	public int[] SelectedItemOffset = new int[3];

	/// <summary>
	/// Absolute contact row last opened by PIMRead.
	/// </summary>
	public int old_index=-1;


	private int acnt_a = 1; //すべての連絡先を設定用
	/// <summary>
	/// Running count of rows added by ThreadProc2.
	/// </summary>
	private int acnt;

	/// <summary>
	/// Last pointer position. For panes 0 and 1 the title bar height is taken off both coordinates,
	/// so row hit tests start under the bar.
	/// </summary>
	public int PointerDownX;
	public int PointerDownY;
	/// <summary>
	/// Last pointer Y on the detail pane. Form1_MouseMove scrolls by the difference from it.
	/// </summary>
	public int LastPointerY;
	
	//切り上げ/カーソル移動フラグ
	public int sel_pos_y;
	/// <summary>
	/// Total height of the detail rows built by PIMRead, including their starting offset. timer1
	/// and Form1_MouseMove use it to stop sel_pos_y from scrolling past the end.
	/// </summary>
	public int sel_height;
	/// <summary>
	/// Row counter used during the list hit test in Form1_MouseDown.
	/// </summary>
	public int SelectedRow;
	/// <summary>
	/// Selected offset in pane 1 at the moment the detail pane was opened.
	/// </summary>
	public int old_sel2;
	/// <summary>
	/// Selected row among Ad, Ad3 and Ad2 taken together. -1 means none.
	/// </summary>
	public int SelectedActionIndex;
	
	//ダイアルフラグ
	public bool PowerSearch = false;//高速ダイアル
	/// <summary>
	/// Cleared on every activation and otherwise not read here.
	/// </summary>
	public bool numflag = false;
	
	/// <summary>
	/// Last name, a space and first name of the contact last drawn by PIMRead.
	/// </summary>
	public string sel_name;
	
	public string SearchNo = "";

	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.MainMenu mainMenu1;
	private System.Windows.Forms.MenuItem menuItem2;
	private System.Windows.Forms.MenuItem menuItem3;
	private System.Windows.Forms.MenuItem menuItem4;
	/// <summary>
	/// Public so other code can stop or start the animation. AddrInit and Form1_Activated set it to
	/// 66 ms.
	/// </summary>
	public System.Windows.Forms.Timer timer1;
	private System.Windows.Forms.OpenFileDialog openFileDialog1;
	private System.Windows.Forms.MenuItem menuItem15;
	private System.Windows.Forms.MenuItem menuItem24;
	private System.Windows.Forms.MenuItem menuItem40;

	public Form1()
	{
		// The designer setup must come first. Then the per-pane arrays and lists are created,
		// because ThreadProc and ThreadProc2 expect Addr and the index lists to exist.
		InitializeComponent();
		ListNo = 0;
		s_y[0] = 0;
		s_y[1] = 0;
		s_y[2] = 0;
		ItemCounts[0] = 0;
		ItemCounts[1] = 0;
		ItemCounts[2] = 0;
		ItemTopIndex[0] = 0;
		ItemTopIndex[1] = 0;
		ItemTopIndex[2] = 0;
		// All three row lists exist from construction on, so Clear and Count calls never meet
		// null.
		Addr[0] = new List<AddressBook>();
		Addr[1] = new List<AddressBook>();
		Addr[2] = new List<AddressBook>();
		scroll_index[0] = new List<char>();
		scroll_index[1] = new List<char>();
		scroll_index[2] = new List<char>();
		scroll_index_no[0] = new List<int>();
		scroll_index_no[1] = new List<int>();
		scroll_index_no[2] = new List<int>();
	}

	/// <summary>
	/// Paints the loading splash directly onto the form, scaled from a 240-wide design. On a
	/// 480-wide screen rx is 2, so the image fills a 480x854 rectangle. The image is built in a
	/// temporary bitmap and copied in one step.
	/// </summary>
	public void gpaint2()
	{
		if (LoadImage == null)
		{
			LoadImage = new Bitmap(System.IO.Path.Combine(AppPath, "Loading.png"));
		}
		

		// Painting into a temporary bitmap first means the screen gets a single blit, so a
		// half-drawn splash is never shown.
		Bitmap temp_Image = new Bitmap(ClientSize.Width, ClientSize.Height);
		Graphics tg = Graphics.FromImage(temp_Image);
		// The scale depends on width only, so the 240x427 design keeps its shape and may reach
		// past the bottom of the client area.
		double rx = (double)ClientSize.Width / 240;
		
		Rectangle rect = new Rectangle(0, 0, Convert.ToInt32(240 * rx), Convert.ToInt32(427 * rx));
		
		tg.DrawImage(LoadImage, rect, new Rectangle(0, 0, LoadImage.Width, LoadImage.Height), GraphicsUnit.Pixel);
		
		Graphics cg = this.CreateGraphics();
		cg.DrawImage(temp_Image, 0, 0);
		cg.Dispose();
		tg.Dispose();
		temp_Image.Dispose();
	}
	
	/// <summary>
	/// Renders panes 0 and 1, and pane 2 when it is open, into Off_Image, then copies the part at
	/// s_x to the screen. A full render happens at most once every 30 ms and never while a slide
	/// runs; other calls only re-copy the last image.
	/// </summary>
	private void gpaint()
	{
		// Example: a render at tick 100 and a call at tick 115 gives 15 <= 30, so draw stays true
		// and the second call only copies the old image to the screen.
		if ((Environment.TickCount - OldTime) > 30)
		{
			OldTime = Environment.TickCount;
			draw = false;
		}else
			draw = true;
		
			
		
		try
		{
			// With exflag false (a slide is running) nothing is redrawn. This is why callers call
			// gpaint before clearing exflag: the pane they switch to must already be in Off_Image.
			if (exflag && draw == false)
			{
				draw = true;
				// The shared g field is reassigned on every render. PIMRead also uses g for
				// Off_Image2, so the two must not run at the same time.
				g = Graphics.FromImage(Off_Image);
				
				// The fixed 1920-pixel width covers the whole three-pane bitmap at the screen
				// widths this form handles.
				g.FillRectangle(Brushes.White, 0,0,1920, Size.Height);
				
				
				// Fonts and brushes are made fresh for each render from the current skin values
				// and disposed at the end, so a skin change shows on the next frame.
				Font NameFont = new Font(skin_fontname, skin_fontsize, FontStyle.Regular);
				Font TitleFont = new Font(skin_fontname, skin_menu_fontsize, FontStyle.Regular);
				Font BackFont = new Font(skin_fontname, skin_back_fontsize, FontStyle.Regular);
				Font TelFont = new Font(skin_fontname, skin_telno_fontsize, FontStyle.Regular);
				Font LabelFont = new Font(skin_fontname, skin_label_fontsize, FontStyle.Regular);
				Font FuriganaFont = new Font(skin_fontname, skin_furigana_fontsize, FontStyle.Regular);
				Font CorpFont = new Font(skin_fontname, skin_corp_fontsize, FontStyle.Regular);
				
				Brush NameBrush;
				Brush NameBrush_N = new SolidBrush(Color.FromArgb(skin_normal_color_r, skin_normal_color_g, skin_normal_color_b));
				Brush NameBrush_R = new SolidBrush(Color.FromArgb(skin_reverse_color_r, skin_reverse_color_g, skin_reverse_color_b));
				Brush LabelBrush = new SolidBrush(Color.FromArgb(skin_label_color_r, skin_label_color_g, skin_label_color_b));
				
				Brush SelNameBrush = new SolidBrush(Color.FromArgb(skin_selected_color_r, skin_selected_color_g, skin_selected_color_b));
				
				
				Brush IndexBrush_N = new SolidBrush(Color.FromArgb(skin_index_color_r, skin_index_color_g, skin_index_color_b));
				Brush IndexBrush_R = new SolidBrush(Color.FromArgb(skin_reverse_index_color_r, skin_reverse_index_color_g, skin_reverse_index_color_b));
				
				

				//タイトルの位置
				int z = (ListNo > 0) ? ListNo - 1 : 0;
				
				

				//連絡先一覧描画
				for (int j = z; j < 2; j++)
				{
					//アドレス描画リスト初期化
					adr_copy.Clear();

					// Any exception while drawing one pane ends that pane's drawing silently. The
					// loop then moves on to the next pane.
					try
					{
						
						//初期化
						int x = 0, y = 0;
						
						// Track the index band of the first visible rows. inv1 and inv2 are the
						// index characters of rows 0 and 1, and indexH records whether row 0 drew
						// its own band. Together they place the sticky letter header at the top of
						// pane 1.
						bool indexH = false;
						string inv1 = "@", inv2 = "@";
						
						//位置修正
						y = s_y[j];
						
						
						//座標変換
						int cnt = j * (scVGA ? 480 : (scSQ ? 320 : 240));
						// ny starts under the title bar. cnt above is the pane's left edge in
						// Off_Image: pane number times 480, 320 or 240.
						int ny = Grid_Image4.Height;
						// Divisor for skin vertical offsets: 1 on VGA, 2 otherwise, so a Name_Top
						// of 8 puts the text 4 pixels down on a 240-wide screen.
						int offset = (scVGA ? 1 : 2);
						
						// Takes at most maxlines rows from the top row. Example: 20 rows, top 15
						// and maxlines 9 give GetRange(15, 5), the five rows that remain.
						if (ItemTopIndex[j] + maxlines > ItemCounts[j])
						{
							adr_copy.AddRange(Addr[j].GetRange(ItemTopIndex[j], ItemCounts[j] - ItemTopIndex[j]));
						}
						else
						{
							adr_copy.AddRange(Addr[j].GetRange(ItemTopIndex[j], maxlines));
						}
						
						foreach (AddressBook abook in adr_copy)
						{
							if (abook != null)
							{
								//描画
								if (j == 1)
								{
									// The first row only records its letter. The next two rows
									// draw the sticky header at ny2, which moves up with the
									// scroll position, is clamped at the title bar, and stays
									// pinned when the first two rows share a letter.
									if (x == 0)
									{
										inv1 = abook.IndexChar.ToString();
									}
									else if (x <= 2)
									{
										// ny2 follows the bottom of the first row. Without its own
										// band the header sits one band higher, so the next
										// group's band pushes it off the top while scrolling.
										if (x == 1) inv2 = abook.IndexChar.ToString();
										int ny2 = y + Grid_Image.Height + Grid_Image4.Height;
										if (indexH == false) ny2 -= Grid_Image3.Height;
										if (ny2 > Grid_Image4.Height) ny2 = Grid_Image4.Height;
										if (inv1 == inv2) ny2 = Grid_Image4.Height;
										g.DrawImage(Grid_Image3, cnt, ny2);
										g.DrawString(inv1, LabelFont, LabelBrush, cnt + skin_left_margin + skin_label_left, ny2 + skin_label_top / offset);
									}
									
									
									//連絡先一件だけだとインデックスがつかないのでオリジナルで追加
									if (adr_copy.Count == 1)
									{
										// With only one visible row there is no second row to draw
										// the sticky header, so the band is drawn here above that
										// row.
										if (abook.TelType == 0)
										{
											ny -= Grid_Image3.Height;
											if (x == 0) indexH = true;
											g.DrawImage(Grid_Image3, cnt, y + ny);
											g.DrawString(abook.IndexChar.ToString(), LabelFont, LabelBrush, cnt + skin_left_margin + skin_label_left, y + ny + skin_label_top / offset);
											ny = ny + Grid_Image3.Height;
										}
									}
									
									
									// TelType 1 is set by AddrSort on the first row of each letter
									// group. The band is drawn first and the row is moved down by
									// the band height, matching the extra Height AddrSort gave the
									// row.
									if (abook.TelType == 1)
									{
										if (x == 0) indexH = true;
										g.DrawImage(Grid_Image3, cnt, y + ny);
										g.DrawString(abook.IndexChar.ToString(), LabelFont, LabelBrush, cnt + skin_left_margin + skin_label_left, y + ny + skin_label_top / offset);
										ny = ny + Grid_Image3.Height;
									}
								}
								
								// The highlight is hidden while ScrollMode is on, so a list being
								// dragged or flung shows no selected row.
								if ((x == SelectedItemOffset[j]) && (ScrollMode == false))
								{
									g.DrawImage(Grid_Image2, cnt, y + ny);
									NameBrush = NameBrush_R;
								}
								else
								{
									g.DrawImage(Grid_Image, cnt, y + ny);
									NameBrush = NameBrush_N;
								}
								// picw moves the name text right by the thumbnail width. A row
								// without a photo starts its text at the left margin.
								int picw = 0;
								if (abook.PhotoImage != null)
								{
									picw = abook.PhotoImage.Width;
									g.DrawImage(abook.PhotoImage, cnt, y + ny);
								}

								// Group rows fill only one name field, so their joined text has a
								// leading or trailing space. DrawString shows it without visible
								// effect.
								string nameStr = nameorder == Order.First_Last ? abook.FirstName + " " + abook.LastName : abook.LastName + " " + abook.FirstName;
								
								string newStr = nameStr;
								// Removes one character at a time until the text plus "..." fits
								// in 460 pixels minus the photo. A name that already fits is drawn
								// without the ellipsis because newStr keeps the full text.
								while (Convert.ToInt32(g.MeasureString(nameStr + "...", NameFont).Width) > (460 - picw))
								{
									nameStr = nameStr.Remove(nameStr.Length - 1, 1);
									newStr = nameStr + "...";
								}
								g.DrawString(newStr, NameFont, NameBrush, cnt + picw + skin_left_margin + skin_address_left, y + ny + skin_name_top / offset);
								
								// Reading and company lines are drawn only in the contact list,
								// and only when the skin turns them on.
								if (j == 1)
								{
									if (UseFurigana)
										g.DrawString(abook.Furigana, FuriganaFont, NameBrush, cnt + picw + skin_left_margin + skin_address_left, y + ny + skin_furigana_top / offset);
									if (UseCorp)
										g.DrawString(abook.Corpolation, CorpFont, NameBrush, cnt + picw + skin_left_margin + skin_address_left, y + ny + skin_corp_top / offset);
								}

								x++;
								
								// Each row adds the row image height. Rows with a letter band
								// already added the band height above, so the total matches the
								// row's Height from AddrSort.
								ny = ny + Grid_Image.Height;
							}
						}
						// The letter strip is drawn only for scroll bar type 2 or more and only
						// when AddrSort produced letters, so pane 0 never shows one.
						if ((init_scroll_bar_type >= 2) && scroll_index[j].Count > 0)
						{
							int tn = 0;
							// While the finger is on the strip, a background bar in the reverse
							// index colour is drawn behind the letters.
							if (scr_reverse)
							{
								g.FillRectangle(IndexBrush_R, cnt + ClientSize.Width - 32 / offset, 4 + Grid_Image4.Height, cnt + 28 / offset, ClientSize.Height - 8 - Grid_Image4.Height);
							}
							
							int fs = skin_index_fontsize;
							Font IndexFont = new Font(skin_fontname, fs, FontStyle.Bold);
							int h2 = Convert.ToInt32(g.MeasureString("A", IndexFont).Height);
							// Each letter gets an equal slot of the height under the title bar,
							// minus 16. Example: height 320, bar 40 and 10 letters give
							// (320-16-40)/10 = 26 pixels, and the font shrinks until a letter's
							// height fits.
							int h3 = (ClientSize.Height - 16 - Grid_Image4.Height) / scroll_index[j].Count;
							while (h2 > h3)
							{
								fs--;
								IndexFont.Dispose();
								IndexFont = new Font(skin_fontname, fs, FontStyle.Bold);
								h2 = Convert.ToInt32(g.MeasureString("A", IndexFont).Height);
							}
							
							//インデックスを座標位置を変換
							foreach (char cc in scroll_index[j])
							{
								// The slot formula here is the one Form1_MouseMove inverts to turn
								// a touch height back into a letter. Changing one requires
								// changing the other.
								int cnt2 = (ClientSize.Height - 16 - Grid_Image4.Height) / scroll_index[j].Count * tn + 8;
								g.DrawString(cc.ToString(), IndexFont, IndexBrush_N, cnt + ClientSize.Width - 28 / offset, cnt2 + Grid_Image4.Height);
								tn++;
							}
							IndexFont.Dispose();
						}
						
						// Pane 0's bar shows a centred title. Pane 1's bar shows a small back
						// label on the left and the selected group's name in the centre.
						if (j == 0)
						{
							g.DrawImage(Grid_Image4, cnt, 0);
							float len = g.MeasureString((language == Language.Japanese) ? "グループ" : "Group", TitleFont).Width;
							float len2 = g.MeasureString((language == Language.Japanese) ? "グループ" : "Group", TitleFont).Height;
							g.DrawString((language == Language.Japanese) ? "グループ" : "Group", TitleFont, NameBrush_R, cnt + (ClientSize.Width - len) / 2, (Grid_Image4.Height - len2) / 2);
						}
						else if (j == 1)
						{
							// Title text offsets are centred against Grid_Image4's height, so
							// bar.png and bar2.png are expected to be equally tall.
							g.DrawImage(Grid_Image5, cnt, 0);
							
							float len = g.MeasureString((language == Language.Japanese) ? "グループ" : "Group", BackFont).Width;
							float len2 = g.MeasureString((language == Language.Japanese) ? "グループ" : "Group", BackFont).Height;
							g.DrawString((language == Language.Japanese) ? "グループ" : "Group", BackFont, NameBrush_R, cnt + (scVGA ? 40 : 20), (Grid_Image4.Height - len2) / 2);
							
							
							//選択中のグループ名を表示
							
							string cmpStr = Addr[0][ItemTopIndex[0] + SelectedItemOffset[0]].LastName + Addr[0][ItemTopIndex[0] + SelectedItemOffset[0]].FirstName;
							// Group rows hold their name in a single field, so joining LastName
							// and FirstName gives just the name. It is truncated to 180 pixels on
							// VGA or 90 otherwise.
							string newStr = cmpStr;
							
							while (Convert.ToInt32(g.MeasureString(cmpStr + "...", TitleFont).Width) > (scVGA ? 180 : 90))
							{
								cmpStr = cmpStr.Remove(cmpStr.Length - 1, 1);
								newStr = cmpStr + "...";
							}
							len = g.MeasureString(newStr, TitleFont).Width;
							len2 = g.MeasureString(newStr, TitleFont).Height;
							g.DrawString(newStr, TitleFont, NameBrush_R, cnt + (ClientSize.Width - len) / 2, (Grid_Image4.Height - len2) / 2);
						}
					}
					catch
					{
					}
					//アドレス描画リスト初期化
					adr_copy.Clear();
				}

				
				//Info
				//連絡先詳細描画
				if (ListNo > 0)
				{
					// The detail pane is drawn only when ListNo is above 0, and always two screens
					// to the right, so it is ready before a slide reaches it.
					try
					{
						// Left edge of pane 2 in Off_Image: twice the screen width.
						int cnt = scVGA ? 960 : (scSQ ? 640 : 480);
						// Until the slide has reached pane 2, only the cached detail image and the
						// bar are copied. The selected-row overlay is added once s_x has arrived.
						if (s_x < cnt)
						{
							g.DrawImage(Off_Image2, cnt, Grid_Image4.Height + sel_pos_y);
							g.DrawImage(Grid_Image4, cnt, 0);
						}
						else
						{
							
							int n1 = 0;
							g.DrawImage(Off_Image2, cnt, Grid_Image4.Height + sel_pos_y);
							// Rows begin 200 (VGA) or 100 pixels under the bar, plus the scroll.
							// This is the same start PIMRead and the Form1_MouseDown hit test use,
							// so the overlay lines up with the cached rows.
							int ny = sel_pos_y + Grid_Image4.Height + (scVGA ? 200 : 100);
							foreach (Address abook in Ad)
							{
								int n2 = 0;
								// Only the selected action is redrawn with the dark frame pieces.
								// Its top is round when it is the first row of its list and square
								// otherwise.
								if (SelectedActionIndex == n1)
								{
									if (n1 == 0)
									{
										g.DrawImage(Sel_Top_Round_Image_B, cnt, n2 + ny);
										n2 += Sel_Top_Round_Image_B.Height;
									}
									else
									{
										g.DrawImage(Sel_Top_Square_Image_B, cnt, n2 + ny);
										n2 += Sel_Top_Square_Image_B.Height;
									}
									
									// The middle piece is stretched to the measured text height,
									// so a multi-line address gets a taller frame than a single
									// number.
									int th = Convert.ToInt32(g.MeasureString(abook.TelNo, TelFont).Height);
									g.DrawImage(Sel_Middle_Normal_Image_B, new Rectangle(cnt - 1, n2 + ny - 1, Sel_Middle_Normal_Image_B.Width, th), new Rectangle(0, 0, Sel_Middle_Normal_Image_B.Width, Sel_Middle_Normal_Image_B.Height), GraphicsUnit.Pixel);
									n2 += th - 1;
									
									// Labels are right-aligned to skin_tellabel_right by
									// subtracting their measured width.
									int labelLeft = skin_tellabel_right - Convert.ToInt32(g.MeasureString(abook.Label, TelFont).Width);
									g.DrawString(abook.Label, TelFont, SelNameBrush, cnt + labelLeft, ny + skin_telno_top);
									string telStr = abook.TelNo;
									bool flag = false;
									// The number is shortened until it plus "..." fits
									// skin_telno_width. The ellipsis is added only when something
									// was cut.
									while (Convert.ToInt32(g.MeasureString(telStr + "...", TelFont).Width) > skin_telno_width)
									{
										flag = true;
										telStr = telStr.Remove(telStr.Length - 1, 1);
									}
									if (flag) telStr = telStr + "...";
									g.DrawString(telStr, TelFont, SelNameBrush, cnt + skin_telno_left, ny + skin_telno_top);
									
									// The bottom is round only for the last row of the list, so
									// each of the three lists is drawn as one rounded group.
									if (n1 == Ad.Count - 1)
									{
										g.DrawImage(Sel_Bottom_Round_Image_B, cnt, n2 + ny);
										n2 += Sel_Bottom_Round_Image_B.Height;
									}
									else
									{
										g.DrawImage(Sel_Bottom_Square_Image_B, cnt, n2 + ny);
										n2 += Sel_Bottom_Square_Image_B.Height;
									}
								}
								ny = ny + abook.Height;
								n1++;
							}
							
							// Same overlay for the short-message rows. n1 continues from Ad, so
							// their indexes start at Ad.Count.
							foreach (Address abook in Ad3)
							{
								int n2 = 0;
								if (SelectedActionIndex == n1)
								{
									if (n1 == Ad.Count)
									{
										g.DrawImage(Sel_Top_Round_Image_B, cnt, n2 + ny);
										n2 += Sel_Top_Round_Image_B.Height;
									}
									else
									{
										g.DrawImage(Sel_Top_Square_Image_B, cnt, n2 + ny);
										n2 += Sel_Top_Square_Image_B.Height;
									}
									
									int th = Convert.ToInt32(g.MeasureString(abook.TelNo, TelFont).Height);
									g.DrawImage(Sel_Middle_Normal_Image_B, new Rectangle(cnt - 1, n2 + ny - 1, Sel_Middle_Normal_Image_B.Width, th), new Rectangle(0, 0, Sel_Middle_Normal_Image_B.Width, Sel_Middle_Normal_Image_B.Height), GraphicsUnit.Pixel);
									n2 += th - 1;
									
									int labelLeft = skin_tellabel_right - Convert.ToInt32(g.MeasureString(abook.Label, TelFont).Width);
									g.DrawString(abook.Label, TelFont, SelNameBrush, cnt + labelLeft, ny + skin_telno_top);
									string telStr = abook.TelNo;
									bool flag = false;
									while (Convert.ToInt32(g.MeasureString(telStr + "...", TelFont).Width) > skin_telno_width)
									{
										flag = true;
										telStr = telStr.Remove(telStr.Length - 1, 1);
									}
									if (flag) telStr = telStr + "...";
									g.DrawString(telStr, TelFont, SelNameBrush, cnt + skin_telno_left, ny + skin_telno_top);
									
									if (n1 == Ad.Count + Ad3.Count - 1)
									{
										g.DrawImage(Sel_Bottom_Round_Image_B, cnt, n2 + ny);
										n2 += Sel_Bottom_Round_Image_B.Height;
									}
									else
									{
										g.DrawImage(Sel_Bottom_Square_Image_B, cnt, n2 + ny);
										n2 += Sel_Bottom_Square_Image_B.Height;
									}
								}
								ny = ny + abook.Height;
								n1++;
							}
							// Same overlay for the address rows, with indexes starting at Ad.Count
							// + Ad3.Count.
							foreach (Address abook in Ad2)
							{
								int n2 = 0;
								if (SelectedActionIndex == n1)
								{
									if (n1 == Ad.Count + Ad3.Count)
									{
										g.DrawImage(Sel_Top_Round_Image_B, cnt, n2 + ny);
										n2 += Sel_Top_Round_Image_B.Height;
									}
									else
									{
										g.DrawImage(Sel_Top_Square_Image_B, cnt, n2 + ny);
										n2 += Sel_Top_Square_Image_B.Height;
									}
									
									int th = Convert.ToInt32(g.MeasureString(abook.TelNo, TelFont).Height);
									g.DrawImage(Sel_Middle_Normal_Image_B, new Rectangle(cnt - 1, n2 + ny - 1, Sel_Middle_Normal_Image_B.Width, th), new Rectangle(0, 0, Sel_Middle_Normal_Image_B.Width, Sel_Middle_Normal_Image_B.Height), GraphicsUnit.Pixel);
									n2 += th - 1;
									
									int labelLeft = skin_tellabel_right - Convert.ToInt32(g.MeasureString(abook.Label, TelFont).Width);
									g.DrawString(abook.Label, TelFont, SelNameBrush, cnt + labelLeft, ny + skin_telno_top);
									string telStr = abook.TelNo;
									bool flag = false;
									while (Convert.ToInt32(g.MeasureString(telStr + "...", TelFont).Width) > skin_telno_width)
									{
										flag = true;
										telStr = telStr.Remove(telStr.Length - 1, 1);
									}
									if (flag) telStr = telStr + "...";
									g.DrawString(telStr, TelFont, SelNameBrush, cnt + skin_telno_left, ny + skin_telno_top);
									
									if (n1 == Ad.Count + Ad3.Count + Ad2.Count - 1)
									{
										g.DrawImage(Sel_Bottom_Round_Image_B, cnt, n2 + ny);
										n2 += Sel_Bottom_Round_Image_B.Height;
									}
									else
									{
										g.DrawImage(Sel_Bottom_Square_Image_B, cnt, n2 + ny);
										n2 += Sel_Bottom_Square_Image_B.Height;
									}
								}
								ny = ny + abook.Height;
								n1++;
							}
						}
						
						// The bar and its texts are drawn after the rows, so content scrolled
						// upward goes behind the bar.
						g.DrawImage(Grid_Image5, cnt, 0);
						
						// The back label shows the selected group's name. The field picked matches
						// the one ThreadProc stored it in for the current name order.
						string v = (nameorder == Order.Last_First) ? Addr[0][ItemTopIndex[0] + SelectedItemOffset[0]].LastName : Addr[0][ItemTopIndex[0] + SelectedItemOffset[0]].FirstName;
						string newStr = v;
						while (Convert.ToInt32(g.MeasureString(v + "...", BackFont).Width) > (scVGA ? 120 : 60))
						{
							v = v.Remove(v.Length - 1, 1);
							newStr = v + "...";
						}
						
						float len = g.MeasureString(newStr, BackFont).Width;
						float len2 = g.MeasureString(newStr, BackFont).Height;
						g.DrawString(newStr, BackFont, NameBrush_R, cnt + (scVGA ? 40 : 20), (Grid_Image4.Height - len2) / 2);
						
						
						// The centred "information" title is truncated with the same rule as the
						// group title.
						v = (language == Language.Japanese) ? "情報" : "Information";
						newStr = v;
						while (Convert.ToInt32(g.MeasureString(v + "...", TitleFont).Width) > (scVGA ? 180 : 90))
						{
							v = v.Remove(v.Length - 1, 1);
							newStr = v + "...";
						}
						len = g.MeasureString(newStr, TitleFont).Width;
						len2 = g.MeasureString(newStr, TitleFont).Height;
						g.DrawString(newStr, TitleFont, NameBrush_R, cnt + ((scVGA ? 480 : (scSQ ? 320 : 240)) - len) / 2, (Grid_Image4.Height - len2) / 2);
					}
					catch
					{
					}
				}
					
				
				// The help box is placed from s_x, so it stays at the bottom of whichever pane is
				// on screen, even during a slide.
				if (init_help_mode)
				{
					// The box rises 38 pixels from the bottom on small screens and 76 on VGA.
					int ty = scVGA ? ClientSize.Height - 32 - 44 : ClientSize.Height - 16 - 22;
					Rectangle rect = new Rectangle((s_x + (scVGA ? 4 : 2)), ty, (scVGA ? 472 : (scSQ ? 312 : 236)), (scVGA ? 68 : 34));
					
					
					string s = "";
					string s2 = "";
						
					Pen HelpPen = new Pen(Color.Black, 2);
					g.FillRectangle(Brushes.White, rect);
					g.DrawRectangle(HelpPen, rect);
					HelpPen.Dispose();
					
					// The second line changes on pane 2 to tell how to go back to the list.
					if (ListNo < 2)
					{
						s = (language == Language.Japanese) ? "上下にスライドで移動" : "I slide to top and bottom to scroll.";
						s2 = (language == Language.Japanese) ? "ヘルプはメニューから消せます" : "I slide to the right to move in detail.";
					}
					else
					{
						s = (language == Language.Japanese) ? "上下にスライドで移動" : "I slide to top and bottom to scroll.";
						s2 = (language == Language.Japanese) ? "ヘルプはメニューから消せます" : "I slide to the left to return to a list.";
					}
					
					Font HelpFont = new Font("Tahoma", 12, FontStyle.Regular);
					Font HelpFont2 = new Font("Tahoma", 10, FontStyle.Regular);
					g.DrawString(s, HelpFont, Brushes.Black, (s_x + (scVGA ? 8 : 4)), (ty - (scVGA ? 4 : 2)));
					g.DrawString(s2, HelpFont2, Brushes.DarkGray, (s_x + (scVGA ? 8 : 4)), ty + (scVGA ? 28 : 14));
					HelpFont.Dispose();
					HelpFont2.Dispose();
					
				}
				
				g.Dispose();
				NameFont.Dispose();
				TitleFont.Dispose();
				BackFont.Dispose();
				TelFont.Dispose();
				LabelFont.Dispose();
				FuriganaFont.Dispose();
				CorpFont.Dispose();
				NameBrush_N.Dispose();
				NameBrush_R.Dispose();
				LabelBrush.Dispose();
				SelNameBrush.Dispose();
				IndexBrush_N.Dispose();
				IndexBrush_R.Dispose();
				draw = false;
			}
			
			
			// The copy to the screen happens on every call, rendered or not, so slides and
			// throttled calls still move the picture.
			Graphics cg = this.CreateGraphics();
			cg.DrawImage(Off_Image, -s_x, 0);
			cg.Dispose();
		}
		catch
		{
		}
	}

    /// <summary>
    /// Runs every 66 ms. While a slide is active (exflag false) it moves s_x 80 pixels toward the
    /// target pane; otherwise it applies and slows the current fling. It ends by redrawing.
    /// </summary>
    private void timer1_Tick(object sender, EventArgs e) {
        if (exflag == false) {
            // The 320-wide layout has its own branch because its pane width is not 240 or 480. On
            // a 240-wide screen, going from pane 0 to 1 passes 0, 80, 160 and 240, and the slide
            // then ends. All three widths are multiples of 80, so s_x lands on the target exactly.
            if (scSQ) {
                if (s_x < ListNo * 320) {
                    s_x += 80;
                } else if (s_x > ListNo * 320) {
                    s_x -= 80;
                } else {
                    exflag = true;
                }
            } else {
                if (s_x < ListNo * (scVGA ? 480 : 240)) {
                    s_x += 80;
                } else if (s_x > ListNo * (scVGA ? 480 : 240)) {
                    s_x -= 80;
                } else {
                    exflag = true;
                }
            }
            
        } else if (exflag == true) {
            // Kinetic scroll phase: panes 0 and 1 move s_y with scroll_length, and pane 2 moves
            // sel_pos_y with sel_scroll_length.
            int dir, move, mod, otemp;
            if (ListNo < 2) {
                if (ScrollMode) {
                    pressflag = true;
                    dir = -1;

                    //スクロール減速
                    if (scroll_length > 0) {
                        // Velocity is pulled toward 0 by init_autostop_sense and never crosses it.
                        // Example: 10 with sense 4 gives 6, then 2, then 0.
                        scroll_length -= init_autostop_sense;
                        if (scroll_length < 0) scroll_length = 0;
                    } else if (scroll_length < 0) {
                        scroll_length += init_autostop_sense;
                        if (scroll_length > 0) scroll_length = 0;
                    }
                    // A positive velocity moves the content up; s_y falls because dir is 1.
                    move = scroll_length;
                    if (move >= 0) {
                        dir = 1;
                    }

                    ScrollFrameCounter++;
                    if (ScrollFrameCounter > 3) ScrollFrameCounter = 0;
                    // Each tick moves half the velocity. The remainder pixel is applied on frame 1
                    // of each four-frame cycle kept by ScrollFrameCounter.
                    s_y[ListNo] -= Math.Abs(move / 2) * dir;
                    // For a negative odd velocity the C# remainder is -1, which is not in the
                    // tested set.
                    mod = move % 2;
                    switch (ScrollFrameCounter) {
                        case 0:
                            break;
                        case 1:
                            if (mod == 1 || mod == 2 || mod == 3) s_y[ListNo] -= dir;
                            break;
                        case 2:
                            break;
                        case 3:
                            break;
                    }
                    //ループ処理
                    while (s_y[ListNo] > 0) {
                        // While the content is pulled below the top edge, the top row moves back
                        // one and s_y is lowered by that row's height. At the first row the
                        // position clamps to 0 and the fling stops.
                        otemp = ItemTopIndex[ListNo] - 1;
                        if (otemp < 0) otemp += ItemCounts[ListNo];

                        // otemp wraps to the last row only for this lookup. ItemTopIndex itself is
                        // clamped right after, so the list does not loop.
                        s_y[ListNo] -= Addr[ListNo][otemp].Height;
                        ItemTopIndex[ListNo]--;
                        if (ItemTopIndex[ListNo] < 0) {
                            ItemTopIndex[ListNo] = 0;
                            s_y[ListNo] = 0;
                            scroll_length = 0;
                            break;
                        }

                    }

                    // While the top row has scrolled fully off, the top moves to the next row.
                    // SelectedItemOffset drops by one so the selection stays on the same absolute
                    // row. Near the end the top is clamped so the last rows stay on screen.
                    while (s_y[ListNo] < (-Addr[ListNo][ItemTopIndex[ListNo]].Height)) {
                        try {
                            // Top is at the last row. When the last row has no letter band, the
                            // top is pulled back one row and s_y is set so two rows stay visible.
                            // A band on the row before adds its height back.
                            if (ItemTopIndex[ListNo] >= (ItemCounts[ListNo] - 1)) {
                                if (Addr[ListNo][(ItemCounts[ListNo] - 1)].Height == Grid_Image.Height) {
                                    ItemTopIndex[ListNo] = ItemCounts[ListNo] - 2;
                                    s_y[ListNo] = -Grid_Image.Height;
                                    if (Addr[ListNo][(ItemCounts[ListNo] - 2)].Height <= Grid_Image.Height) {
                                        s_y[ListNo] += Grid_Image3.Height;
                                    }
                                } else {
                                    ItemTopIndex[ListNo] = ItemCounts[ListNo] - 1;
                                    s_y[ListNo] = 0;
                                }
                                scroll_length = 0;
                            } else if (ItemTopIndex[ListNo] >= ItemCounts[ListNo] - 2) {
                                if (Addr[ListNo][ItemCounts[ListNo] - 1].Height == Grid_Image.Height) {
                                    if (Addr[ListNo][ItemCounts[ListNo] - 2].Height > Grid_Image.Height) {
                                        if (s_y[ListNo] <= -Grid_Image.Height) {
                                            ItemTopIndex[ListNo] = ItemCounts[ListNo] - 2;
                                            s_y[ListNo] = -Grid_Image.Height;
                                            scroll_length = 0;
                                        } else {
                                            SelectedItemOffset[ListNo] -= 1;
                                            s_y[ListNo] += Addr[ListNo][ItemTopIndex[ListNo]].Height;
                                            ItemTopIndex[ListNo] += 1;
                                        }
                                    } else {
                                        if (s_y[ListNo] <= (-Grid_Image.Height + Grid_Image3.Height)) {
                                            ItemTopIndex[ListNo] = ItemCounts[ListNo] - 2;
                                            s_y[ListNo] = -Grid_Image.Height + Grid_Image3.Height;
                                            scroll_length = 0;
                                        } else {
                                            SelectedItemOffset[ListNo] -= 1;
                                            s_y[ListNo] += Addr[ListNo][ItemTopIndex[ListNo]].Height;
                                            ItemTopIndex[ListNo] += 1;
                                        }
                                    }
                                } else {
                                    ItemTopIndex[ListNo] = ItemCounts[ListNo] - 1;
                                    s_y[ListNo] = 0;
                                    scroll_length = 0;
                                }
                            } else {
                                // Normal case: the row above has scrolled off, so advance the top
                                // and keep the selection on the same absolute row.
                                SelectedItemOffset[ListNo] -= 1;
                                s_y[ListNo] += Addr[ListNo][ItemTopIndex[ListNo]].Height;
                                ItemTopIndex[ListNo] += 1;
                            }
                        } catch {
                            // Any indexing failure, for example an empty list, parks the view on
                            // the last row and stops the fling.
                            ItemTopIndex[ListNo] = ItemCounts[ListNo] - 1;
                            s_y[ListNo] = 0;
                            scroll_length = 0;
                        }

                    }
                    //ループ処理
                    try {
                        // The same end clamp is run again after the loop, because a fling can stop
                        // inside the last two rows without leaving the while loop's condition.
                        if (ItemTopIndex[ListNo] >= (ItemCounts[ListNo] - 1)) {
                            if (Addr[ListNo][(ItemCounts[ListNo] - 1)].Height == Grid_Image.Height) {
                                ItemTopIndex[ListNo] = ItemCounts[ListNo] - 2;
                                s_y[ListNo] = -Grid_Image.Height;
                                if (Addr[ListNo][(ItemCounts[ListNo] - 2)].Height <= Grid_Image.Height) {
                                    s_y[ListNo] += Grid_Image3.Height;
                                }
                                scroll_length = 0;
                            } else {
                                ItemTopIndex[ListNo] = ItemCounts[ListNo] - 1;
                                s_y[ListNo] = 0;
                                scroll_length = 0;
                            }
                        } else if (ItemTopIndex[ListNo] >= (ItemCounts[ListNo] - 2)) {
                            if (Addr[ListNo][ItemCounts[ListNo] - 1].Height == Grid_Image.Height) {
                                if (Addr[ListNo][ItemCounts[ListNo] - 2].Height > Grid_Image.Height) {
                                    if (s_y[ListNo] <= (-Grid_Image.Height)) {
                                        ItemTopIndex[ListNo] = ItemCounts[ListNo] - 2;
                                        s_y[ListNo] = -Grid_Image.Height;
                                        scroll_length = 0;
                                    }
                                } else {
                                    if (s_y[ListNo] <= (-Grid_Image.Height + Grid_Image3.Height)) {
                                        ItemTopIndex[ListNo] = ItemCounts[ListNo] - 2;
                                        s_y[ListNo] = -Grid_Image.Height + Grid_Image3.Height;
                                        scroll_length = 0;
                                    }
                                }
                            }
                        }
                    } catch {
                        ItemTopIndex[ListNo] = ItemCounts[ListNo] - 1;
                        s_y[ListNo] = 0;
                        scroll_length = 0;
                    }
                }
                // The timer turns itself off once the list velocity reaches 0. Mouse handlers turn
                // it on again.
                if (Math.Abs(scroll_length) == 0) {
                    timer1.Enabled = false;
                    pressflag = false;
                }
            } else {
                //情報画面
                //スクロール減速
                if (sel_scroll_length > 0) {
                    // The detail pane slows down with the same rule as the lists.
                    sel_scroll_length -= init_autostop_sense;
                    if (sel_scroll_length < 0) sel_scroll_length = 0;
                } else if (sel_scroll_length < 0) {
                    sel_scroll_length += init_autostop_sense;
                    if (sel_scroll_length > 0) sel_scroll_length = 0;
                }

                // When the bottom of the detail content is above the screen bottom, content
                // shorter than the screen is pinned to the top, and longer content is pinned so
                // its end touches the bottom.
                if (sel_height + sel_pos_y + Grid_Image4.Height < ClientSize.Height) {
                    if (sel_height < (ClientSize.Height - Grid_Image4.Height)) {
                        sel_pos_y = 0;
                        sel_scroll_length = 0;
                    } else {
                        sel_pos_y = ClientSize.Height - Grid_Image4.Height - sel_height;
                    }
                }
                // The detail content never scrolls down past its top.
                if (sel_pos_y > 0) {
                    sel_pos_y = 0;
                    sel_scroll_length = 0;
                }

                dir = -1;
                move = sel_scroll_length;
                if (move >= 0) {
                    dir = 1;
                }

                ScrollFrameCounter++;
                if (ScrollFrameCounter > 3) ScrollFrameCounter = 0;
                // Same half-step and remainder rule as the lists, applied to sel_pos_y.
                sel_pos_y -= Math.Abs(move / 2) * dir;
                mod = move % 2;
                switch (ScrollFrameCounter) {
                    case 0:
                        break;
                    case 1:
                        if (mod == 1 || mod == 2 || mod == 3) sel_pos_y -= dir;
                        break;
                    case 2:
                        break;
                    case 3:
                        break;
                }

                // Pushes a zero into both motion histories each tick, so when the finger stays
                // still the recent sums fade toward 0 before release.
                lenX.RemoveAt(8);
                lenX.Insert(0, 0);
                lenY.RemoveAt(8);
                lenY.Insert(0, 0);
                // Unlike the lists, the detail branch only stops the timer and leaves pressflag as
                // it is.
                if (Math.Abs(sel_scroll_length) == 0) {
                    timer1.Enabled = false;
                }
            }


            // The soft key label follows the pane: "back" on the detail pane and "select" on the
            // others. This matches what menuItem3_Click does.
            if (ListNo == 2) {
                if (language == Language.Japanese) {
                    menuItem3.Text = "戻る";
                } else {
                    menuItem3.Text = "Back";
                }
            } else if (ListNo == 1) {
                if (language == Language.Japanese) {
                    menuItem3.Text = "選択";
                } else {
                    menuItem3.Text = "Select";
                }
            } else {
                if (language == Language.Japanese) {
                    menuItem3.Text = "選択";
                } else {
                    menuItem3.Text = "Select";
                }
            }

            // If s_x is off the target, the slide is restarted. This catches cases where ListNo
            // changed while the timer was off.
            if (s_x < ListNo * ClientSize.Width) {
                exflag = true;
                timer1.Enabled = true;
            } else if (s_x > ListNo * ClientSize.Width) {
                exflag = true;
                timer1.Enabled = true;
            }
        }

        // gpaint's 30 ms throttle is shorter than the 66 ms tick, so each tick normally renders a
        // full frame.
        gpaint();
    }
	
	/// <summary>
	/// Lines kept visible per pane. Its starting value of 9 also sizes the motion histories in
	/// AddrInit, because they are built before AddrInit recalculates it as height / row height + 1.
	/// </summary>
	public int maxlines = 9;
	
	
	
	/// <summary>
	/// True while the user drags or a fling runs. It hides the list highlight and makes taps count
	/// as scrolling.
	/// </summary>
	private bool ScrollMode = false;
	
	/// <summary>
	/// PIMRead rebuilds the action lists only when this is true. Otherwise it just redraws the
	/// lists it already has.
	/// </summary>
	private bool SelectMode = false;

	/// <summary>
	/// True while the finger started on the right-edge letter strip. Form1_MouseMove then jumps by
	/// letter instead of scrolling.
	/// </summary>
	private bool scr_reverse = false;

	/// <summary>
	/// When set, a press on the detail pane selects no action. Mouse up clears it.
	/// </summary>
	private bool MDown = false;

	/// <summary>
	/// Motion histories of 9 samples, newest at [0], each holding the negated pointer delta. Swipe
	/// checks add [1] to [4], and mouse up turns [1] + [2] into a fling velocity.
	/// </summary>
	private List<int> lenY;
	private List<int> lenX;




    /// <summary>
    /// Starts a touch. On the lists it decides between strip scrubbing, a title bar press and a row
    /// hit; on the detail pane it hit-tests the action rows.
    /// </summary>
    private void Form1_MouseDown(object sender, MouseEventArgs e) {
        if (exflag == true) {
            if (ListNo < 2) {
                // A press in the right-hand strip (x above 200, 280 or 400 for widths 240, 320 or
                // 480) starts letter scrubbing and stops any fling.
                if (scr_reverse == false) {
                    if (scSQ) {
                        if (e.X > 280) {
                            scr_reverse = true;
                            SelectedActionIndex = -1;
                            ScrollMode = false;
                            scroll_length = 0;
                        }
                    } else if (scVGA) {
                        if (e.X > 400) {
                            scr_reverse = true;
                            SelectedActionIndex = -1;
                            ScrollMode = false;
                            scroll_length = 0;
                        }
                    } else {
                        if (e.X > 200) {
                            scr_reverse = true;
                            SelectedActionIndex = -1;
                            ScrollMode = false;
                            scroll_length = 0;
                        }
                    }
                }

                // Presses on the title bar count as scrolling so that no row opens. The left 160
                // pixels also set back_flag, which Form1_MouseUp handles.
                if (e.Y < Grid_Image4.Height) {
                    ScrollMode = true;
                    // Back presses are acted on in Form1_MouseUp, not here, so releasing the
                    // finger completes the action.
                    if (e.X < 160) back_flag = true;

                    PointerDownX = e.X - Grid_Image4.Height; //マウスが押されているX座標を求める
                    PointerDownY = e.Y - Grid_Image4.Height; //マウスが押されているY座標を求める
                } else {
                    // A new press starts from zeroed histories, so the previous gesture's speed
                    // cannot carry over.
                    lenY.Clear();
                    lenX.Clear();
                    for (int n = 0; n < 9; n++) {
                        lenX.Add(0);
                        lenY.Add(0);
                    }
                    ScrollMode = false;
                    SelectMode = true;
                    PointerDownX = e.X - Grid_Image4.Height; //マウスが押されているX座標を求める
                    PointerDownY = e.Y - Grid_Image4.Height; //マウスが押されているY座標を求める

                    // Finds the touched row by adding row heights from the top, shifted by s_y,
                    // until the sum passes the pointer. Example: s_y -10, rows 40 high, pointer 75
                    // under the bar: 85 passes 0, 40 and 80 but not 120, so the offset is 2.
                    int aY = 0, i = 0;
                    SelectedRow = -1;
                    SelectedItemOffset[ListNo] = -1;
                    while ((PointerDownY - s_y[ListNo]) > aY) {
                        SelectedRow = SelectedRow + 1;
                        SelectedItemOffset[ListNo] = SelectedRow;
                        // Past the end of the list the failed lookup sets aY to the screen height,
                        // which ends the loop. The offset then points past the last row, and later
                        // bounds checks reject it.
                        if (ItemTopIndex[ListNo] + i >= ItemCounts[ListNo]) {
                            try {
                                aY = aY + Addr[ListNo][ItemTopIndex[ListNo] + i].Height;
                            } catch {
                                aY = ClientSize.Height;
                            }
                        } else {
                            try {
                                aY = aY + Addr[ListNo][ItemTopIndex[ListNo] + i].Height;
                            } catch {
                                aY = ClientSize.Height;
                            }
                        }
                        i++;
                    }
                }
            } else {
                // On the detail pane only X and Y are recorded, and LastPointerY is the base for
                // drag deltas.
                if (e.Y < Grid_Image4.Height) {
                    ScrollMode = true;
                    if (e.X < 160) back_flag = true;
                    PointerDownX = e.X - Grid_Image4.Height; //マウスが押されているX座標を求める
                    PointerDownY = e.Y - Grid_Image4.Height; //マウスが押されているY座標を求める
                } else {
                    lenX.Clear();
                    for (int i = 0; i < 9; i++) {
                        lenX.Add(0);
                    }
                    // PointerDownX here is the raw X, unlike the list branch, because the detail
                    // drag compares it with e.X directly.
                    PointerDownX = e.X;
                    LastPointerY = e.Y;

                    // An action is chosen by counting rows whose bottom lies above the touch. Each
                    // list continues only if the touch is past all rows of the lists before it.
                    if (!MDown) {
                        int val = -1;
                        // Example: rows start at 150 and are 30 high. A touch at 200 passes 180
                        // (val 1) but not 210, so the second action is picked.
                        int height = sel_pos_y + Grid_Image4.Height + (scVGA ? 200 : 100);

                        if (Ad.Count > 0 && skin_version == 3 && e.Y > height) {
                            val = 0;
                            foreach (Address item in Ad) {
                                height += item.Height;
                                if (e.Y > height)
                                    val++;
                            }
                        }

                        // Short-message rows are counted only when the touch is below every row of
                        // Ad.
                        if (val >= Ad.Count && Ad3.Count > 0 && e.Y > height) {
                            foreach (Address item in Ad3) {
                                height += item.Height;
                                if (e.Y > height)
                                    val++;
                            }
                        }

                        if (val >= Ad.Count + Ad3.Count && Ad2.Count > 0 && e.Y > height) {
                            foreach (Address item in Ad2) {
                                height += item.Height;
                                if (e.Y > height)
                                    val++;
                            }
                        }

                        // Only a valid index replaces the selection. A touch in the header area or
                        // below the last row keeps the previous value.
                        if (val >= 0 & val < Ad.Count + Ad3.Count + Ad2.Count) {
                            SelectedActionIndex = val;
                        }
                    } else {
                        // With MDown set the press clears the selection instead.
                        SelectedActionIndex = -1;
                    }
                }
            }
        }
        gpaint();
    }

    private void Form1_MouseMove(object sender, MouseEventArgs e) {
        // Moves with no button pressed are ignored, so only drags change state.
        if (e.Button == MouseButtons.None) return;
        if (exflag == true) {
            if (ListNo < 2) {
                if (scr_reverse) {
                    // While scrubbing, the letter under the finger is found with the inverse of
                    // gpaint's slot formula and the list jumps to that letter's first row.
                    if (scroll_index[ListNo].Count > 0 && ((e.Y - Grid_Image4.Height) > 8)) {
                        if ((e.Y - Grid_Image4.Height) < ClientSize.Height - 8) {
                            int ch = (ClientSize.Height - 16 - Grid_Image4.Height) / scroll_index[ListNo].Count;
                            // Example: slots of 26 pixels and a bar 40 high. A finger at y 100
                            // gives (100-8-40)/26 = 2, so the third letter.
                            int cc = (e.Y - 8 - Grid_Image4.Height) / ch;

                            if (cc >= 0 && cc < scroll_index[ListNo].Count) {
                                s_y[ListNo] = 0;
                                ItemTopIndex[ListNo] = scroll_index_no[ListNo][cc];
                                SelectedItemOffset[ListNo] = 0;
                            }
                        }
                    }
                } else {
                    // Shift both histories to make room for this event's delta in slot [0].
                    lenX.RemoveAt(8);
                    lenX.Insert(0, 0);
                    lenY.RemoveAt(8);
                    lenY.Insert(0, 0);

                    // The list follows the finger by the vertical distance since the last event.
                    s_y[ListNo] += (e.Y - Grid_Image4.Height) - PointerDownY;
                    lenX[0] = lenX[0] - (e.X - PointerDownX);
                    lenY[0] = lenY[0] - ((e.Y - Grid_Image4.Height) - PointerDownY);
                    // More than 8 pixels of vertical motion in one event makes this a scroll,
                    // which turns off horizontal swipes for the rest of the drag.
                    if (Math.Abs(lenY[0]) > 8) ScrollMode = true;

                    if (!ScrollMode) {
                        // lenX holds negated deltas, so a positive sum means the finger went left.
                        // More than width / init_lr_sense leftwards in pane 1 goes back to pane 0;
                        // the same distance rightwards goes forward. Example: 240 / 3 = 80 pixels.
                        if ((lenX[1] + lenX[2] + lenX[3] + lenX[4]) > ClientSize.Width / init_lr_sense) {
                            if (ListNo == 1) {
                                ListNo = 0;
                                ItemTopIndex[0] = 0;
                                SelectedItemOffset[0] = -1;
                                // gpaint runs before exflag is cleared, because once it is false
                                // gpaint only copies the old image and the new pane would not be
                                // drawn.
                                gpaint();
                                SelectMode = false;
                                exflag = false;
                            }
                        } else if ((lenX[1] + lenX[2] + lenX[3] + lenX[4]) < (-(ClientSize.Width / init_lr_sense))) {
                            if (ListNo == 0) {
                                ListNo = 1;
                                ItemTopIndex[1] = 0;
                                SelectedItemOffset[1] = 0;
                                s_y[1]=0;
                                // ThreadProc2 must be followed by AddrSort, which sets row
                                // heights, letter bands and the strip before anything is drawn.
                                ThreadProc2();
                                AddrSort(ref NameSort);
                                gpaint();
                                exflag = false;
                            } else {
                                SelectMode = true;
                                SelectedActionIndex = -1;
                                old_sel2 = SelectedItemOffset[1];
                                // PIMRead builds Off_Image2 before the pane changes, so the slide
                                // shows the new contact.
                                PIMRead();
                                ListNo = 2;
                                gpaint();
                                exflag = false;
                            }
                        }
                    }

                    //ループ処理
                    if (exflag == true) {
                        // Same row normalisation as in timer1_Tick, but here the selection offset
                        // goes up as the top moves back, so the highlight stays on the touched
                        // row.
                        int ctemp;

                        while (s_y[ListNo] > 0) {
                            ctemp = ItemTopIndex[ListNo] - 1;
                            if (ctemp < 0) {
                                ctemp = 0;
                                ItemTopIndex[ListNo] = 0;
                                s_y[ListNo] = 0;
                            } else {
                                s_y[ListNo] -= Addr[ListNo][ctemp].Height;
                                ItemTopIndex[ListNo]--;
                                // Moving the top back one row means the selected row is now one
                                // further from it.
                                SelectedItemOffset[ListNo]++;
                            }
                        }

                        while (s_y[ListNo] < (-Addr[ListNo][ItemTopIndex[ListNo]].Height)) {
                            // With only one row (or none) the view is parked on that row.
                            if (ItemCounts[ListNo] > 1) {
                                if (ItemTopIndex[ListNo] >= ItemCounts[ListNo] - 1) {
                                    if (Addr[ListNo][ItemCounts[ListNo] - 1].Height == Grid_Image.Height) {
                                        ItemTopIndex[ListNo] = ItemCounts[ListNo] - 2;
                                        s_y[ListNo] = -Grid_Image.Height;
                                        if (Addr[ListNo][ItemCounts[ListNo] - 2].Height <= Grid_Image.Height) {
                                            s_y[ListNo] += Grid_Image3.Height;
                                        }
                                        scroll_length = 0;
                                    } else {
                                        ItemTopIndex[ListNo] = ItemCounts[ListNo] - 1;
                                        s_y[ListNo] = 0;
                                        scroll_length = 0;
                                    }
                                } else if (ItemTopIndex[ListNo] >= ItemCounts[ListNo] - 2) {
                                    if (Addr[ListNo][ItemCounts[ListNo] - 1].Height == Grid_Image.Height) {
                                        if (Addr[ListNo][ItemCounts[ListNo] - 2].Height > Grid_Image.Height) {
                                            if (s_y[ListNo] <= (-Grid_Image.Height)) {
                                                ItemTopIndex[ListNo] = ItemCounts[ListNo] - 2;
                                                s_y[ListNo] = -Grid_Image.Height;
                                                scroll_length = 0;
                                                timer1.Enabled = false;
                                            } else {
                                                SelectedItemOffset[ListNo] -= 1;
                                                s_y[ListNo] += Addr[ListNo][ItemTopIndex[ListNo]].Height;
                                                ItemTopIndex[ListNo] += 1;
                                            }
                                        } else {
                                            if (s_y[ListNo] <= (-Grid_Image.Height + Grid_Image3.Height)) {
                                                ItemTopIndex[ListNo] = ItemCounts[ListNo] - 2;
                                                s_y[ListNo] = -Grid_Image.Height + Grid_Image3.Height;
                                                scroll_length = 0;
                                            } else {
                                                SelectedItemOffset[ListNo] -= 1;
                                                s_y[ListNo] += Addr[ListNo][ItemTopIndex[ListNo]].Height;
                                                ItemTopIndex[ListNo] += 1;
                                            }
                                        }
                                    } else {
                                        ItemTopIndex[ListNo] = ItemCounts[ListNo] - 1;
                                        s_y[ListNo] = 0;
                                        scroll_length = 0;
                                    }
                                } else {
                                    SelectedItemOffset[ListNo] -= 1;
                                    s_y[ListNo] += Addr[ListNo][ItemTopIndex[ListNo]].Height;
                                    ItemTopIndex[ListNo] += 1;
                                }
                            } else {
                                ItemTopIndex[ListNo] = ItemCounts[ListNo] - 1;
                                s_y[ListNo] = 0;
                                scroll_length = 0;
                            }
                        }
                        // Final end clamp after the drag, the same as the one in timer1_Tick.
                        if (ItemCounts[ListNo] > 1) {
                            if (ItemTopIndex[ListNo] >= (ItemCounts[ListNo] - 1)) {
                                if (Addr[ListNo][(ItemCounts[ListNo] - 1)].Height == Grid_Image.Height) {
                                    ItemTopIndex[ListNo] = ItemCounts[ListNo] - 2;
                                    s_y[ListNo] = -Grid_Image.Height;
                                    if (Addr[ListNo][(ItemCounts[ListNo] - 2)].Height <= Grid_Image.Height) {
                                        s_y[ListNo] += Grid_Image3.Height;
                                    }
                                    scroll_length = 0;
                                } else {
                                    ItemTopIndex[ListNo] = ItemCounts[ListNo] - 1;
                                    s_y[ListNo] = 0;
                                    scroll_length = 0;
                                }
                            } else if (ItemTopIndex[ListNo] >= (ItemCounts[ListNo] - 2)) {
                                if (Addr[ListNo][ItemCounts[ListNo] - 1].Height == Grid_Image.Height) {
                                    if (Addr[ListNo][ItemCounts[ListNo] - 2].Height > Grid_Image.Height) {
                                        if (s_y[ListNo] <= (-Grid_Image.Height)) {
                                            ItemTopIndex[ListNo] = ItemCounts[ListNo] - 2;
                                            s_y[ListNo] = -Grid_Image.Height;
                                            scroll_length = 0;
                                        }
                                    } else {
                                        if (s_y[ListNo] <= (-Grid_Image.Height + Grid_Image3.Height)) {
                                            ItemTopIndex[ListNo] = ItemCounts[ListNo] - 2;
                                            s_y[ListNo] = -Grid_Image.Height + Grid_Image3.Height;
                                            scroll_length = 0;
                                        }
                                    }
                                }
                            }
                        } else {
                            // A list with zero or one row always shows from the top.
                            ItemTopIndex[ListNo] = 0;
                            s_y[ListNo] = 0;
                            scroll_length = 0;
                        }
                        //ループ処理
                        PointerDownY = (e.Y - Grid_Image4.Height);
                        // The current pointer becomes the base for the next delta, so the drag
                        // moves by increments and not from the first press.
                        PointerDownX = e.X;
                    }
                }
            } else {
                // Detail pane drag: move sel_pos_y by the vertical delta and clamp it to the
                // content.
                lenX.RemoveAt(8);
                lenX.Insert(0, 0);
                lenY.RemoveAt(8);
                lenY.Insert(0, 0);

                // Detail scrolling follows the finger directly, with no row stepping.
                sel_pos_y += (e.Y - LastPointerY);
                // The bounds include the 200/100 pixel header above the rows, so content shorter
                // than the free space stays at the top.
                if ((sel_height + sel_pos_y + Grid_Image4.Height + (scVGA ? 200 : 100)) < ClientSize.Height) {
                    if (sel_height < (ClientSize.Height - Grid_Image4.Height - (scVGA ? 200 : 100))) {
                        sel_pos_y = 0;
                        sel_scroll_length = 0;
                    } else {
                        sel_pos_y = ClientSize.Height - Grid_Image4.Height - (scVGA ? 200 : 100) - sel_height;
                    }
                }
                if (sel_pos_y > 0) {
                    sel_pos_y = 0;
                    sel_scroll_length = 0;
                }
                lenX[0] = lenX[0] - (e.X - PointerDownX);
                lenY[0] = lenY[0] - (e.Y - LastPointerY);
                PointerDownX = e.X;
                // A leftward swipe longer than the threshold returns to the contact list with
                // nothing selected. The sums are cleared so the same motion does not trigger
                // again.
                if ((lenX[1] + lenX[2] + lenX[3] + lenX[4]) > ClientSize.Width / init_lr_sense) {
                    SelectMode = true;
                    ScrollMode = false;
                    ListNo = 1;
                    SelectedItemOffset[1] = -1;
                    lenX[1] = 0;
                    lenX[2] = 0;
                    lenX[3] = 0;
                    lenX[4] = 0;
                    exflag = false;
                }
                // LastPointerY moves on every event, so the next delta is relative to this one.
                LastPointerY = e.Y;
                // More than 16 pixels of vertical travel over the last four samples cancels the
                // pending action, so a drag cannot dial a number.
                if (Math.Abs(lenY[1] + lenY[2] + lenY[3] + lenY[4]) > 16) {
                    SelectedActionIndex = -1;
                }
            }
        }
        // The timer is turned on after every move, so slides and flings continue after the event.
        timer1.Enabled = true;
        gpaint();
    }

	/// <summary>
	/// Sums the heights of every row in the current pane, skipping null entries.
	/// </summary>
	private int getAllHeight()
	{
		int total = 0;
		foreach (AddressBook abook in Addr[ListNo])
		{
			if (abook != null)
			{
				total += abook.Height;
			}
		}
		return total;
	}

	//選択中の連絡先の詳細を読み込んで描画する
	private bool PIMRead()
	{
		// Opens the selected contact of pane 1 by its POIndex. It rebuilds the action lists when
		// SelectMode is set and draws the profile and rows into Off_Image2. It returns false only
		// when an exception escapes to the outer catch.
		bool result = true;
		sel_scroll_length = 0;
		sel_pos_y = 0;
		// With no selection or a selection past the count it returns at once, leaving the old
		// lists and image in place.
		if (ItemCounts[1] < ItemTopIndex[1] + SelectedItemOffset[1] || SelectedItemOffset[1] < 0)
		{
			return true;
		}
		try
		{
			// A new session is opened for each read and disposed at the end, even when no contact
			// is found.
			OutlookSession outlook = new OutlookSession();
			Contact contact = null;
			try
			{
				// POIndex is the contact's position in the full store as recorded by ThreadProc2.
				// If the store has shrunk since then the index fails the count check and nothing
				// is shown.
				int index = Addr[1][ItemTopIndex[1] + SelectedItemOffset[1]].POIndex;
				if (index < outlook.Contacts.Items.Count)
				{
					contact = outlook.Contacts.Items[index];
				}
			}
			catch
			{
			}
			// A null contact skips all rebuilding and drawing; only the session is closed.
			if (contact != null)
			{
				// SelectMode decides whether the action lists are rebuilt. Callers set it before
				// opening a contact.
				if (SelectMode)
				{
					SelContact = contact;
					Ad.Clear();
					Ad2.Clear();
					Ad3.Clear();
					// The old detail photo is freed before a new one may be made, so the form
					// holds at most one.
					if (PhotoImage != null) PhotoImage.Dispose();
					PhotoImage = null;
					if (contact.Picture != null)
					{
						try
						{
							// Same scaling rule as the list thumbnails, but sized to the title bar
							// height so the profile photo is larger.
							int w = contact.Picture.Width;
							int h = contact.Picture.Height;
							double rate;
							if (w / 4 * 3 > h)
								rate = ((double)(Grid_Image4.Height - skin_picture_margin * 2)) / 3 * 4 / w;
							else
								rate = ((double)(Grid_Image4.Height - skin_picture_margin * 2)) / h;
							PhotoImage = new Bitmap((int)Math.Round(w * rate), (int)Math.Round(h * rate));
							Graphics g2 = Graphics.FromImage(PhotoImage);
							Rectangle crect = new Rectangle(0, 0, (int)Math.Round(w * rate), (int)Math.Round(h * rate));
							g2.DrawImage(contact.Picture, crect, new Rectangle(0, 0, contact.Picture.Width, contact.Picture.Height), GraphicsUnit.Pixel);
							g2.Dispose();
						}
						catch { }
					}

					//電話番号・メール・Web
					if (contact.RadioTelephoneNumber != "")
					{
						// Each non-empty field becomes one action row. TelType 4 (mail) and 5
						// (web) pick their own launch in telexec; every other type in Ad is
						// treated as a phone number.
						Address adr = new Address();
						adr.TelNo = contact.RadioTelephoneNumber;
						adr.TelType = 3;
						adr.Label = "PHS";
						Ad.Add(adr);
					}
					if (contact.MobileTelephoneNumber != "")
					{
						Address adr = new Address();
						adr.TelNo = contact.MobileTelephoneNumber;
						adr.TelType = 2;
						adr.Label = (language == Language.Japanese) ? "携帯電話" : "Mobile";
						Ad.Add(adr);
					}
					if (contact.CompanyTelephoneNumber != "")
					{
						Address adr = new Address();
						adr.TelNo = contact.CompanyTelephoneNumber;
						adr.TelType = 0;
						adr.Label = (language == Language.Japanese) ? "勤務先" : "Work";
						Ad.Add(adr);
					}
					if (contact.BusinessTelephoneNumber != "")
					{
						Address adr = new Address();
						adr.TelNo = contact.BusinessTelephoneNumber;
						adr.TelType = 0;
						adr.Label = (language == Language.Japanese) ? "勤務先" : "Work";
						Ad.Add(adr);
					}
					if (contact.Business2TelephoneNumber != "")
					{
						Address adr = new Address();
						adr.TelNo = contact.Business2TelephoneNumber;
						adr.TelType = 0;
						adr.Label = (language == Language.Japanese) ? "勤務先" : "Work";
						Ad.Add(adr);
					}
					if (contact.HomeTelephoneNumber != "")
					{
						Address adr = new Address();
						adr.TelNo = contact.HomeTelephoneNumber;
						adr.TelType = 1;
						adr.Label = (language == Language.Japanese) ? "自宅" : "Home";
						Ad.Add(adr);
					}
					if (contact.Home2TelephoneNumber != "")
					{
						Address adr = new Address();
						adr.TelNo = contact.Home2TelephoneNumber;
						adr.TelType = 1;
						adr.Label = (language == Language.Japanese) ? "自宅" : "Home";
						Ad.Add(adr);
					}
					if (contact.Email1Address != "")
					{
						Address adr = new Address();
						adr.TelNo = contact.Email1Address;
						adr.TelType = 4;
						adr.Label = (language == Language.Japanese) ? "メール" : "Mail";
						Ad.Add(adr);
					}
					if (contact.Email2Address != "")
					{
						Address adr = new Address();
						adr.TelNo = contact.Email2Address;
						adr.TelType = 4;
						adr.Label = (language == Language.Japanese) ? "メール" : "Mail";
						Ad.Add(adr);
					}
					if (contact.Email3Address != "")
					{
						Address adr = new Address();
						adr.TelNo = contact.Email3Address;
						adr.TelType = 4;
						adr.Label = (language == Language.Japanese) ? "メール" : "Mail";
						Ad.Add(adr);
					}
					// The web page is tested for null and not for an empty string, because it is
					// converted with ToString.
					if (contact.WebPage != null)
					{
						Address adr = new Address();
						adr.TelNo = contact.WebPage.ToString();
						adr.TelType = 5;
						adr.Label = "Web";
						Ad.Add(adr);
					}
					// Sorted with Address's own comparison, so the order shown is not the order
					// the fields are added here.
					Ad.Sort();

					//ライトメール・SMS
					if (init_use_device == Form1.DeviceType.AdvancedWzero3es || init_use_device == Form1.DeviceType.Wzero3 || init_use_device == Form1.DeviceType.Willcom03 || init_use_device == Form1.DeviceType.HybridWzero3)
					{
						// For the first device group, a mobile number beginning with "070" is used
						// for short messages, and the radio number otherwise. The second group
						// uses any mobile number. The one DeviceType value listed in neither group
						// gets no short-message rows.
						if (contact.MobileTelephoneNumber.StartsWith("070"))
						{
							Address adr = new Address();
							adr.TelNo = contact.MobileTelephoneNumber;
							adr.TelType = 3;
							adr.Label = "ﾗｲﾄﾒｰﾙ";
							Ad3.Add(adr);
						}
						else if (contact.RadioTelephoneNumber != "")
						{
							Address adr = new Address();
							adr.TelNo = contact.RadioTelephoneNumber;
							adr.TelType = 3;
							adr.Label = "ﾗｲﾄﾒｰﾙ";
							Ad3.Add(adr);
						}
						Ad3.Sort();
					}
					// Ad3 is sorted inside each branch, so it is sorted only when one of the
					// device groups matched.
					if (init_use_device == Form1.DeviceType.SoftbankMobile || init_use_device == Form1.DeviceType.EMobile_S21HT || init_use_device == Form1.DeviceType.Other)
					{
						if (contact.MobileTelephoneNumber != "")
						{
							Address adr = new Address();
							adr.TelNo = contact.MobileTelephoneNumber;
							adr.TelType = 3;
							adr.Label = "SMS";
							Ad3.Add(adr);
						}
						Ad3.Sort();
					}

					//住所
					string addr = contact.BusinessAddressPostalCode + "\n" + contact.BusinessAddressState + " " + contact.BusinessAddressCity + "\n" + contact.BusinessAddressStreet;
					// The map query uses the street up to its first line break, or up to an
					// earlier space when there is one. Example: "1-2-3 Bldg\nRoom 4" gives lf 10
					// and sp 5, so only "1-2-3" is kept. With no line break, lf is -1 and the
					// space is ignored.
					int lf = contact.BusinessAddressStreet.IndexOf('\n', 0);
					int sp = contact.BusinessAddressStreet.IndexOf(' ', 0);
					int len = contact.BusinessAddressStreet.Length;
					if (lf > 0) len = lf;
					if (sp > 0 && sp < lf) len = sp;
					string mapAddr = "";
					if (len > 0)
						mapAddr = contact.BusinessAddressState + " " + contact.BusinessAddressCity + "\n" + contact.BusinessAddressStreet.Substring(0, len);
					else
						mapAddr = contact.BusinessAddressState + " " + contact.BusinessAddressCity + "\n" + contact.BusinessAddressStreet;
					// With every part empty the string is just two line breaks and a space (3
					// characters), so the length test skips addresses with almost nothing in them.
					if (addr.Length > 8)
					{
						Address adr = new Address();
						adr.TelNo = addr;
						adr.AddrString = mapAddr;
						adr.TelType = 6;
						adr.Label = (language == Language.Japanese) ? "勤務先" : "Work";
						Ad2.Add(adr);
					}

					addr = contact.HomeAddressPostalCode + "\n" + contact.HomeAddressState + " " + contact.HomeAddressCity + "\n" + contact.HomeAddressStreet;
					lf = contact.HomeAddressStreet.IndexOf('\n', 0);
					sp = contact.HomeAddressStreet.IndexOf(' ', 0);
					len = contact.HomeAddressStreet.Length;
					if (lf > 0) len = lf;
					if (sp > 0 && sp < lf) len = sp;
					// The home map query joins state, city and street with no separators, unlike
					// the business one.
					if (len > 0)
						mapAddr = contact.HomeAddressState + contact.HomeAddressCity + contact.HomeAddressStreet.Substring(0, len);
					else
						mapAddr = contact.HomeAddressState + contact.HomeAddressCity + contact.HomeAddressStreet;
					if (addr.Length > 8)
					{
						Address adr = new Address();
						adr.TelNo = addr;
						adr.AddrString = mapAddr;
						adr.TelType = 6;
						adr.Label = (language == Language.Japanese) ? "自宅" : "Home";
						Ad2.Add(adr);
					}
				}

				try
				{
					// Drawing uses the shared g field, which gpaint also uses, so this assumes
					// both run on the UI thread and not at the same time.
					g = Graphics.FromImage(Off_Image2);
					Font NameFont = new Font(skin_fontname, skin_fontsize, FontStyle.Regular);
					Font TelFont = new Font(skin_fontname, skin_telno_fontsize, FontStyle.Regular);
					Font FuriganaFont = new Font(skin_fontname, skin_furigana_fontsize, FontStyle.Regular);
					Font CorpFont = new Font(skin_fontname, skin_corp_fontsize, FontStyle.Regular);
					Brush NameBrush = new SolidBrush(Color.FromArgb(skin_normal_color_r, skin_normal_color_g, skin_normal_color_b));
					Brush LabelBrush = new SolidBrush(Color.FromArgb(skin_index_color_r, skin_index_color_g, skin_index_color_b));

					int n1 = 0;
					int left = scVGA ? 1 : 2;
					// When a scroll is running nothing is drawn, and Off_Image2 keeps its old
					// content.
					if (!ScrollMode && contact != null)
					{
						// The background is drawn twice, one above the other, to fill the
						// double-height bitmap.
						g.DrawImage(Back_Image, 0, 0);
						g.DrawImage(Back_Image, 0, Size.Height);
						int margin = scVGA ? 40 : 20;

						//写真
						int picw = 0;
						if (UsePicture || UseAbsPicture)
						{
							if (PhotoImage != null)
								g.DrawImage(PhotoImage, skin_picture_margin + margin, skin_picture_margin + margin);
							else
								g.DrawImage(No_Photo_Image2, skin_picture_margin + margin, skin_picture_margin + margin);
							// The photo column always has the placeholder's width, so text lines
							// up whether or not the contact has a photo.
							picw = No_Photo_Image2.Width;
						}
						// Width left for names: screen width minus photo column and margin.
						int limit = ClientSize.Width - picw - margin;

						sel_name = contact.LastName + " " + contact.FirstName;

						//よみがな
						string nameStr = nameorder == Order.First_Last ? contact.YomiFirstName + " " + contact.YomiLastName : contact.YomiLastName + " " + contact.YomiFirstName;
						// The reading line is truncated with NameFont but drawn with FuriganaFont,
						// so the limit follows the name font's size.
						string newStr = nameStr;
						while (Convert.ToInt32(g.MeasureString(nameStr + "...", NameFont).Width) > limit)
						{
							nameStr = nameStr.Remove(nameStr.Length - 1, 1);
							newStr = nameStr + "...";
						}
						// The reading line sits one name-font line below the top of the photo.
						if (UseProfFurigana)
							g.DrawString(newStr, FuriganaFont, NameBrush, No_Photo_Image2.Width + skin_address_left + margin, skin_picture_margin + margin + Convert.ToInt32(g.MeasureString(newStr, NameFont).Height));

						//名前
						nameStr = nameorder == Order.First_Last ? contact.FirstName + " " + contact.LastName : contact.LastName + " " + contact.FirstName;
						newStr = nameStr;
						while (Convert.ToInt32(g.MeasureString(nameStr + "...", NameFont).Width) > limit)
						{
							nameStr = nameStr.Remove(nameStr.Length - 1, 1);
							newStr = nameStr + "...";
						}
						g.DrawString(newStr, NameFont, NameBrush, picw + skin_left_margin + skin_address_left + margin, skin_picture_margin + margin);

						//会社名
						if (UseProfCorp)
							g.DrawString(contact.CompanyName, CorpFont, NameBrush, picw + skin_address_left + margin, skin_picture_margin + margin + Convert.ToInt32(g.MeasureString(newStr, NameFont).Height) + Convert.ToInt32(g.MeasureString(newStr, FuriganaFont).Height));

						// Rows start 200 (VGA) or 100 pixels down. gpaint and Form1_MouseDown add
						// sel_pos_y and the bar height to the same start.
						int ny = scVGA ? 200 : 100;
						n1 = 0;
						foreach (Address abook in Ad)
						{
							int n2 = 0;
							// Every Ad row is drawn with the light frame. The first has a round
							// top and the last a round bottom, so the list looks like one rounded
							// box.
							if (n1 == 0)
							{
								g.DrawImage(Sel_Top_Round_Image_W, left, n2 + ny);
								n2 += Sel_Top_Round_Image_W.Height;
							}
							else
							{
								g.DrawImage(Sel_Top_Square_Image_W, left, n2 + ny);
								n2 += Sel_Top_Square_Image_W.Height;
							}

							// The middle piece is stretched to the text height, so multi-line
							// addresses get taller rows.
							int th = Convert.ToInt32(g.MeasureString(abook.TelNo, TelFont).Height);
							g.DrawImage(Sel_Middle_Normal_Image_W, new Rectangle(left - 1, n2 + ny - 1, Sel_Middle_Normal_Image_W.Width, th), new Rectangle(0, 0, Sel_Middle_Normal_Image_W.Width, Sel_Middle_Normal_Image_W.Height), GraphicsUnit.Pixel);
							n2 += th - 1;

							int labelLeft = skin_tellabel_right - Convert.ToInt32(g.MeasureString(abook.Label, TelFont).Width);
							g.DrawString(abook.Label, TelFont, LabelBrush, left + labelLeft, ny + skin_telno_top);
							string telStr = abook.TelNo;
							bool flag = false;
							while (Convert.ToInt32(g.MeasureString(telStr + "...", TelFont).Width) > skin_telno_width)
							{
								flag = true;
								telStr = telStr.Remove(telStr.Length - 1, 1);
							}
							if (flag) telStr = telStr + "...";
							g.DrawString(telStr, TelFont, NameBrush, left + skin_telno_left, ny + skin_telno_top);

							if (n1 == Ad.Count - 1)
							{
								g.DrawImage(Sel_Bottom_Round_Image_W, left, n2 + ny);
								n2 += Sel_Bottom_Round_Image_W.Height;
							}
							else
							{
								g.DrawImage(Sel_Bottom_Square_Image_W, left, n2 + ny);
								n2 += Sel_Bottom_Square_Image_W.Height;
							}
							// Each row's drawn height is stored in the Address, where the
							// Form1_MouseDown hit test and the gpaint overlay read it.
							ny += n2;
							abook.Height = n2;
							n1++;
						}

						foreach (Address abook in Ad3)
						{
							int n2 = 0;
							// In the Ad3 and Ad2 loops a row whose index equals
							// SelectedActionIndex is not drawn and gets height 0. Callers set
							// SelectedActionIndex to -1 before calling, so normally all rows are
							// drawn.
							if (SelectedActionIndex != n1)
							{
								if (n1 == Ad.Count)
								{
									g.DrawImage(Sel_Top_Round_Image_W, left, n2 + ny);
									n2 += Sel_Top_Round_Image_W.Height;
								}
								else
								{
									g.DrawImage(Sel_Top_Square_Image_W, left, n2 + ny);
									n2 += Sel_Top_Square_Image_W.Height;
								}

								int th = Convert.ToInt32(g.MeasureString(abook.TelNo, TelFont).Height);
								g.DrawImage(Sel_Middle_Normal_Image_W, new Rectangle(left - 1, n2 + ny - 1, Sel_Middle_Normal_Image_W.Width, th), new Rectangle(0, 0, Sel_Middle_Normal_Image_W.Width, Sel_Middle_Normal_Image_W.Height), GraphicsUnit.Pixel);
								n2 += th - 1;

								int labelLeft = skin_tellabel_right - Convert.ToInt32(g.MeasureString(abook.Label, TelFont).Width);
								g.DrawString(abook.Label, TelFont, LabelBrush, left + labelLeft, ny + skin_telno_top);
								string telStr = abook.TelNo;
								bool flag = false;
								while (Convert.ToInt32(g.MeasureString(telStr + "...", TelFont).Width) > skin_telno_width)
								{
									flag = true;
									telStr = telStr.Remove(telStr.Length - 1, 1);
								}
								if (flag) telStr = telStr + "...";
								g.DrawString(telStr, TelFont, NameBrush, left + skin_telno_left, ny + skin_telno_top);

								if (n1 == Ad.Count + Ad3.Count - 1)
								{
									g.DrawImage(Sel_Bottom_Round_Image_W, left, n2 + ny);
									n2 += Sel_Bottom_Round_Image_W.Height;
								}
								else
								{
									g.DrawImage(Sel_Bottom_Square_Image_W, left, n2 + ny);
									n2 += Sel_Bottom_Square_Image_W.Height;
								}
							}
							ny += n2;
							abook.Height = n2;
							n1++;
						}

						foreach (Address abook in Ad2)
						{
							int n2 = 0;
							if (SelectedActionIndex != n1)
							{
								if (n1 == Ad.Count + Ad3.Count)
								{
									g.DrawImage(Sel_Top_Round_Image_W, left, n2 + ny);
									n2 += Sel_Top_Round_Image_W.Height;
								}
								else
								{
									g.DrawImage(Sel_Top_Square_Image_W, left, n2 + ny);
									n2 += Sel_Top_Square_Image_W.Height;
								}

								int th = Convert.ToInt32(g.MeasureString(abook.TelNo, TelFont).Height);
								g.DrawImage(Sel_Middle_Normal_Image_W, new Rectangle(left - 1, n2 + ny - 1, Sel_Middle_Normal_Image_W.Width, th), new Rectangle(0, 0, Sel_Middle_Normal_Image_W.Width, Sel_Middle_Normal_Image_W.Height), GraphicsUnit.Pixel);
								n2 += th - 1;

								int labelLeft = skin_tellabel_right - Convert.ToInt32(g.MeasureString(abook.Label, TelFont).Width);
								g.DrawString(abook.Label, TelFont, LabelBrush, left + labelLeft, ny + skin_telno_top);
								string telStr = abook.TelNo;
								bool flag = false;
								while (Convert.ToInt32(g.MeasureString(telStr + "...", TelFont).Width) > skin_telno_width)
								{
									flag = true;
									telStr = telStr.Remove(telStr.Length - 1, 1);
								}
								if (flag) telStr = telStr + "...";
								g.DrawString(telStr, TelFont, NameBrush, left + skin_telno_left, ny + skin_telno_top);

								if (n1 == Ad.Count + Ad3.Count + Ad2.Count - 1)
								{
									g.DrawImage(Sel_Bottom_Round_Image_W, left, n2 + ny);
									n2 += Sel_Bottom_Round_Image_W.Height;
								}
								else
								{
									g.DrawImage(Sel_Bottom_Square_Image_W, left, n2 + ny);
									n2 += Sel_Bottom_Square_Image_W.Height;
								}
							}
							ny += n2;
							abook.Height = n2;
							n1++;
						}
						// sel_height includes the 200/100 pixel start, which is why the scroll
						// clamps subtract that offset again.
						sel_height = ny;
					}
					g.Dispose();
					NameFont.Dispose();
					TelFont.Dispose();
					FuriganaFont.Dispose();
					CorpFont.Dispose();
					NameBrush.Dispose();
					LabelBrush.Dispose();
				}
				catch
				{
				}
			}
			// The session is disposed only on the normal path; an exception before this goes to
			// the catch below.
			outlook.Dispose();
		}
		catch
		{
			// false is returned only when opening the session or another step outside the inner
			// catches throws.
			result = false;
		}
		// old_index is updated even after a failed read.
		old_index = ItemTopIndex[1] + SelectedItemOffset[1];
		return result;
	}
	
    /// <summary>
    /// Ends a touch. A bar press goes back a pane, a still tap opens a row or runs an action, and a
    /// moving release becomes a fling.
    /// </summary>
    private void Form1_MouseUp(object sender, MouseEventArgs e) {
	// The timer is turned on first so a fling or slide started below is animated.
	timer1.Enabled = true;
	if (exflag == true)
	{
		//Back
		if (back_flag)
		{
			// The back press set in Form1_MouseDown moves one pane left, from any pane above 0.
			if (ListNo > 0)
			{
				SelectMode = true;
				ScrollMode = false;
				ListNo--;
				lenX[1] = 0;
				lenX[2] = 0;
				lenX[3] = 0;
				lenX[4] = 0;
				exflag = false;
			}
			back_flag = false;
		}
		else
		{
            
                // Release without an active scroll: on the lists a small last movement is treated
                // as a tap; on the detail pane a selected action is run.
                if (ScrollMode == false)
                {
                    if (ListNo < 2)
                    {
                        if (scr_reverse)
                        {
                            // Releasing after strip scrubbing only ends the scrub. ScrollMode is
                            // set so the release does not also open a row.
                            scr_reverse = false;
                            ScrollMode = true;
                            
                        }
                        else
                        {
                            // If the last sample moved under 4 pixels the history is cleared, so a
                            // slow release does not fling.
                            if (Math.Abs(lenY[1]) < 4)
                            {
                                lenY.Clear();
                                for (int i = 0; i < 9; i++)
                                {
                                    lenY.Add(0);
                                }
                                scroll_length = 0;
                            }
                            // Any leftover motion starts a fling with velocity [1] + [2]. Example:
                            // 12 and 10 give 22, so about 11 pixels on the first tick, then
                            // slowing.
                            if ((Math.Abs(lenY[1] + lenY[2] + lenY[3])) != 0)
                            {
                                ScrollMode = true;
                                scroll_length = lenY[1] + lenY[2];
                            }

                            // A tap opens only with no fling (scroll_length 0) and no fling still
                            // running (pressflag false). The first tap on a moving list just stops
                            // it.
                            if ((scroll_length == 0) && pressflag == false)
                            {
                                if (SelectedItemOffset[ListNo] >= 0)
                                {
                                    if (ItemTopIndex[ListNo] + SelectedItemOffset[ListNo] < ItemCounts[ListNo])
                                    {
                                        if (ListNo == 0)
                                        {
                                            ListNo = 1;
                                            ItemTopIndex[1] = 0;
                                            SelectedItemOffset[1] = 0;
                                            s_y[1] = 0;
                                            ThreadProc2();
                                            AddrSort(ref NameSort);
                                            gpaint();
                                            exflag = false;
                                        }
                                        else
                                        {
                                            ListNo = 2;
                                            SelectMode = true;
                                            SelectedActionIndex = -1;
                                            old_sel2 = SelectedItemOffset[1];
                                            ListNo = 2;

                                            PIMRead();

                                            gpaint();
                                            exflag = false;
                                        }
                                    }
                                }
                            }
                        }
                        pressflag = false;
                    }
                    else
                    {
                        // On the detail pane a tap on an action row runs it at once.
                        if (SelectedActionIndex >= 0)
                        {
                            telexec();
                        }
                        else
                        {
                            if (Math.Abs(lenY[1]) < 4)
                            {
                                lenY.Clear();
                                for (int i = 0; i < 9; i++)
                                {
                                    lenY.Add(0);
                                }
                            }
                            // On the detail pane a fling needs more than 4 pixels over the last
                            // three samples.
                            if ((Math.Abs(lenY[1] + lenY[2] + lenY[3])) > 4)
                            {
                                sel_scroll_length = lenY[1] + lenY[2];
                            }
                            // MDown is cleared so the next press can select an action again.
                            MDown = false;
                        }
                    }
                }
                else
                {
                    // Release during an active scroll: only a fling is possible, and it needs more
                    // than 4 pixels of recent travel.
                    if (ListNo < 2)
                    {
                        if (scr_reverse)
                        {
                            scr_reverse = false;
                            ScrollMode = true;

                        }
                        else
                        {
                            // A still last sample clears the history, as in the tap branch, so a
                            // drag that stopped does not fling.
                            if (Math.Abs(lenY[1]) < 4)
                            {
                                lenY.Clear();
                                for (int i = 0; i < 9; i++)
                                {
                                    lenY.Add(0);
                                }
                            }
                            if (Math.Abs(lenY[1] + lenY[2] + lenY[3]) > 4)
                            {
                                ScrollMode = true;
                                scroll_length = lenY[1] + lenY[2];
                            }
                            
                        }
                        // pressflag is cleared so the next still tap can open a row.
                        pressflag = false;
                    }
                    else
                    {
                        // Detail pane release during a scroll: the same fling rule using
                        // sel_scroll_length.
                        if (Math.Abs(lenY[1]) < 4)
                        {
                            lenY.Clear();
                            for (int i = 0; i < 9; i++)
                            {
                                lenY.Add(0);
                            }
                        }
                        if (Math.Abs(lenY[1] + lenY[2] + lenY[3]) > 4)
                        {
                            sel_scroll_length = lenY[1] + lenY[2];
                        }
                        MDown = false;
                    }
                    // LastUpY is stored but not read in this file.
                    LastUpY = e.Y;
                }
            }
        }
    }
	
	private void Form1_Paint(object sender, PaintEventArgs e)
	{
            // Until activation finishes loading, repaints show only the splash.
            if (Loading) {
                gpaint2();
            } else {
                gpaint();
            }
	}
	
	/// <summary>
	/// Same choice as Form1_Paint for callers outside a paint event; ChangeSkin ends with it.
	/// </summary>
	private void gpaint3()
	{
            if (Loading) {
                gpaint2();
            } else {
                gpaint();
            }
	}
	

    /// <summary>
    /// Soft key: goes forward from panes 0 and 1 the same way a tap does, and goes back from pane
    /// 2.
    /// </summary>
    private void menuItem3_Click(object sender, EventArgs e) {
        if (ListNo == 0) {
            ListNo = 1;
            ItemTopIndex[1] = 0;
            SelectedItemOffset[1] = 0;
            s_y[1] = 0;
            ThreadProc2();
            AddrSort(ref NameSort);
            gpaint();
            exflag = false;
            timer1.Enabled = true;
        } else if (ListNo == 1) {
            SelectMode = true;
            SelectedActionIndex = -1;
            old_sel2 = SelectedItemOffset[1];
            PIMRead();
            ListNo = 2;
            gpaint();
            exflag = false;
            timer1.Enabled = true;
        } else {
            // Going back from pane 2 clears the swipe history so the next drag does not act on
            // stale values.
            SelectMode = false;
            ScrollMode = false;
            ListNo--;
            lenX[1] = 0;
            lenX[2] = 0;
            lenX[3] = 0;
            lenX[4] = 0;
            exflag = false;
            back_flag = false;
            timer1.Enabled = true;
        }
    }
	
	/// <summary>
	/// Runs before the first activation. It shows the splash, picks language and name order from
	/// the UI culture, reads init.txt and creates the offscreen bitmap. Skin loading and contact
	/// loading are left to Form1_Activated.
	/// </summary>
	private void Form1_Load(object sender, EventArgs e)
	{
		// The splash is painted first because reading settings may take a moment.
		gpaint2();
		
		//デフォルト
		default_skin_path_vga = AppPath + "\\iPhBook_Skin_v3";
		// The default skin folders are rebuilt under the program folder, so ChangeSkin's
		// comparison with init_skin_path works on full paths.
		default_skin_path_qvga = AppPath + "\\iPhBook_Skin_v3_qvga";
		default_skin_path_square = AppPath + "\\iPhBook_Skin_v3_square";
		
		exflag = true;
		timer1.Enabled = false;
		
		try
		{
			// A Japanese UI culture picks Japanese text and last-first names. Any other culture,
			// or a failure to look it up, picks English and first-last.
			if (System.Globalization.CultureInfo.CurrentUICulture.Equals(System.Globalization.CultureInfo.GetCultureInfo("ja-JP")))
			{
				language = Language.Japanese;
				nameorder = Order.Last_First;
				
			}
			else
			{
				language = Language.English;
				nameorder = Order.First_Last;
			}
		}
		catch
		{
			language = Language.English;
			nameorder = Order.First_Last;
		}
		
		// workflag stays set until AddrInit finishes.
		workflag = true;

		// init.txt holds "key=value" lines. Blank lines and lines starting with '#' are skipped,
		// and unknown keys are ignored.
		string ps = AppPath + "\\init.txt";
		if (System.IO.File.Exists(ps))
		{
			try
			{
				using (System.IO.StreamReader sr = new System.IO.StreamReader(ps))
				{
					string str;
					string[] str2;
					while ((str = sr.ReadLine()) != null)
					{
						// A parse error in any known key leaves this loop through the outer catch,
						// so keys after the bad line keep their defaults. Example: "LRSense=abc"
						// stops reading at that line.
						if (str.Length > 0)
						{
							//'=を区切り文字にしてsplit
							if (str[0] != '#')
							{
								// Only the text between the first and second '=' is used as the
								// value.
								str2 = str.Split('=');
								//設定読み込み
								switch (str2[0])
								{
									case "SkinPath":
										init_skin_path = str2[1];
										// A saved skin path without a skin.txt falls back to the
										// fixed documents path. ChangeSkin later checks that path
										// again.
										if (!System.IO.File.Exists(init_skin_path + "\\skin.txt"))
										{
											init_skin_path = "\\My Documents\\iPhBook";
										}
										break;
									case "LRSense":
										// A value of 0 here would later cause a divide-by-zero in
										// the swipe check.
										init_lr_sense = Int32.Parse(str2[1]);
										break;
									
									case "ItemLocation":
										try
										{
											init_item_location = Int32.Parse(str2[1]);
										}
										catch
										{
											init_item_location = 0;
										}
										break;
									case "SortType":
										// 1 sorts and indexes by reading name, anything else by
										// company reading.
										NameSort = Int32.Parse(str2[1]) == 1;
										break;
									case "YomiNotUse":
										init_yomi_not_use = Int32.Parse(str2[1]) == 1;
										break;
									case "AutoClose":
										init_auto_close = bool.Parse(str2[1]);
										// With auto close on, the minimize box is hidden, so the
										// OK box closes the form.
										MinimizeBox = !init_auto_close;
										break;
									case "UpKeyCode":
										// Key codes are hexadecimal, as SaveSettings writes them:
										// "26" reads as 38.
										init_up_key = Convert.ToInt32(str2[1], 16);
										break;
									case "DownKeyCode":
										init_down_key = Convert.ToInt32(str2[1], 16);
										break;
									case "EnterKeyCode":
										init_enter_key = Convert.ToInt32(str2[1], 16);
										break;
									case "BackKeyCode":
										init_back_key = Convert.ToInt32(str2[1], 16);
										break;
									case "UseDeviceType":
										// Reset to Other first, so a device name that matches none
										// of the known strings gives Other.
										init_use_device = Form1.DeviceType.Other;
										if (str2[1] == "HybridW-ZERO3") init_use_device = Form1.DeviceType.HybridWzero3;
										if (str2[1] == "Willcom03") init_use_device = Form1.DeviceType.Willcom03;
										if (str2[1] == "Advanced/W-ZERO3es") init_use_device = Form1.DeviceType.AdvancedWzero3es;
										if (str2[1] == "W-ZERO3") init_use_device = Form1.DeviceType.Wzero3;
										if (str2[1] == "SoftbankMobile") init_use_device = Form1.DeviceType.SoftbankMobile;
										if (str2[1] == "EMobile_S21HT") init_use_device = Form1.DeviceType.EMobile_S21HT;
										if (str2[1] == "docomo_T01A") init_use_device = Form1.DeviceType.docomo_T01A;
										if (str2[1] == "Other") init_use_device = Form1.DeviceType.Other;
										break;
									case "AutoStopSense":
										init_autostop_sense = Int32.Parse(str2[1]);
										break;
									case "ScrollBarType":
										init_scroll_bar_type = Int32.Parse(str2[1]);
										break;
									case "Billing":
										kanpa = bool.Parse(str2[1]);
										break;
									case "Notify":
										notifyicon = bool.Parse(str2[1]);
										break;
									case "Help":
										init_help_mode = bool.Parse(str2[1]);
										menuItem40.Checked = init_help_mode;
										break;
									case "GroupNo":
										try
										{
											init_group_no = Int32.Parse(str2[1]);
										}
										catch
										{
											init_group_no = 0;
										}
										break;
									case "NameOrder":
										// Overrides the culture default; values other than 0 and 1
										// leave it as it is.
										switch (Int32.Parse(str2[1]))
										{
											case 0:
												nameorder = Order.First_Last;
												break;
											case 1:
												nameorder = Order.Last_First;
												break;
										}
										break;
									case "SelectGroup":
										init_select_group = Int32.Parse(str2[1]);
										break;
                                    case "MailAccount":
                                        init_mail_account = str2[1];
                                        break;
								}
							}
						}
					}
					sr.Close();
				}
			}
			catch
			{
			}
		}
		
		

		// Three panes side by side, each one screen wide, and as high as the whole form.
		Off_Image = new Bitmap(((ClientSize.Width) * 3), ((Size.Height)));
		
		ScrollMode = false;
		SelectMode = false;
		menuItem40.Checked = init_help_mode;
		// These flags are set from the skin strings' default values; ChangeSkin sets them again
		// after reading skin.txt.
		UseFurigana = skin_use_furigana.ToLower() == "true";
		UseCorp = skin_use_corp.ToLower() == "true";
		UsePicture = skin_show_picture.ToLower() == "true";
        UseAbsPicture = skin_abs_show_picture.ToLower() == "true";
		FirstStart = true;
	}

    /// <summary>
    /// Loads contacts after the skin is ready. It builds the groups, restores the saved group,
    /// loads that group's contacts, restores the list position and checks for an empty result
    /// before sorting and starting the 66 ms timer.
    /// </summary>
    private void AddrInit() {
        //デフォルト
        Loading = true;
        timer1.Enabled = false;
        // Groups must exist before ThreadProc2, which reads the selected group row.
        ThreadProc();
        ListNo = 0;

        // The saved group is restored as an offset from top 0, so it is the absolute row.
        if (init_group_no < ItemCounts[0]) {
            SelectedItemOffset[0] = init_group_no;
        }

        // Loads the contacts of the restored group, or all contacts when the saved group is row 0
        // or missing.
        ThreadProc2();
        if (init_select_group == 1) {
            if (init_item_location < ItemCounts[1]) {
                ItemTopIndex[1] = init_item_location;
            }
            ListNo = 1;
        }
        // s_x jumps straight to the start pane, so no slide is shown at start.
        s_x = ClientSize.Width * ListNo;
        // Both histories are sized with the starting maxlines (9), matching the RemoveAt(8) shifts
        // in the handlers.
        lenY = new List<int>();
        lenY.Clear();
        for (int i = 0; i < maxlines; i++) {
            lenY.Add(0);
        }
        lenX = new List<int>();
        lenX.Clear();
        for (int i = 0; i < maxlines; i++) {
            lenX.Add(0);
        }

        // One more line than fits, so a partly scrolled row at the bottom is still drawn. Example:
        // 320 / 40 + 1 = 9.
        maxlines = (ClientSize.Height / scrollh) + 1;

        // The check is on the group-filtered list, so an empty restored group also shows the
        // message and closes the form.
        if (Addr[1].Count == 0) {
            MessageBox.Show((language == Language.Japanese) ? "連絡先が見つかりませんでした。" : "Contacts is not found.", "iPhBook", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            Close();
        }

        // Must run after ThreadProc2 so row heights, letter bands and the strip are set before the
        // first frame.
        AddrSort(ref NameSort);

        UseFurigana = skin_use_furigana.ToLower() == "true";
        UseCorp = skin_use_corp.ToLower() == "true";
        UsePicture = skin_show_picture.ToLower() == "true";


        ScrollFrameCounter = 0;
        // Animation step of 66 ms, about 15 frames a second.
        timer1.Interval = 66;
        timer1.Enabled = true;
        workflag = false;
        FirstStart = false;
    }
	
	/// <summary>
	/// Counts frames from 0 to 3 for the remainder step in timer1_Tick.
	/// </summary>
	public int ScrollFrameCounter = 0;


    /// <summary>
    /// Arrow and custom keys move the list selection or detail action. The custom enter and back
    /// keys open or go back. The XCRAWL key only ends its hold.
    /// </summary>
    private void Form1_KeyUp(object sender, KeyEventArgs e) {
        if (ListNo > 2) ListNo = 2;
        if (ListNo < 0) ListNo = 0;

        // Releasing the XCRAWL key only clears its hold flag and does nothing else.
        if (e.KeyValue == XCRAWL_KEYCODE) {
            m_scrollFlag = false;
            e.Handled = true;
            return;
        } else if (ListNo < 2) {
            int updown = 0;
            try {
                // Up moves the highlight up within the screen, and at the top row scrolls the list
                // up one row. Going above the first row wraps to the last.
                if (e.KeyCode == Keys.Up) {
                    if (SelectedItemOffset[ListNo] < 0) SelectedItemOffset[ListNo] = 0;

                    if (m_scrollFlag || (init_use_device == Form1.DeviceType.AdvancedWzero3es || init_use_device == Form1.DeviceType.HybridWzero3)) {
                        if (SelectedItemOffset[ListNo] > 0) {
                            SelectedItemOffset[ListNo] -= 1;
                        } else {
                            ItemTopIndex[ListNo] -= 1;
                        }
                        if (ItemTopIndex[ListNo] < 0) {
                            ItemTopIndex[ListNo] = ItemCounts[ListNo] - 1;
                        }
                    } else {
                        if (SelectedItemOffset[ListNo] > 0) {
                            SelectedItemOffset[ListNo] -= 1;
                        } else {
                            ItemTopIndex[ListNo] -= 1;
                        }
                        if (ItemTopIndex[ListNo] < 0) {
                            ItemTopIndex[ListNo] = ItemCounts[ListNo] - 1;
                        }
                    }
                    updown = 1;
                    ScrollMode = false;
                } else if (e.KeyCode == Keys.Down) {
                    // Down keeps the highlight offset and scrolls the list by one row, wrapping to
                    // the first row after the last.
                    if (SelectedItemOffset[ListNo] < 0) SelectedItemOffset[ListNo] = 0;

                    if (m_scrollFlag || (init_use_device == Form1.DeviceType.AdvancedWzero3es || init_use_device == Form1.DeviceType.HybridWzero3)) {
                        // Both arms of this test run the same steps, so the device type and hold
                        // flag make no difference to Down.
                        ItemTopIndex[ListNo] += 1;
                        if (ItemTopIndex[ListNo] >= ItemCounts[ListNo]) {
                            ItemTopIndex[ListNo] = 0;
                        }
                    } else {
                        ItemTopIndex[ListNo] += 1;
                        if (ItemTopIndex[ListNo] >= ItemCounts[ListNo]) {
                            ItemTopIndex[ListNo] = 0;
                        }
                    }
                    updown = 2;
                    ScrollMode = false;
                } else {
                    // The custom down key scrolls one row and moves the highlight to the top row;
                    // the custom up key acts like Up.
                    if (e.KeyValue == init_down_key) {
                        if (SelectedItemOffset[ListNo] < 0) SelectedItemOffset[ListNo] = 0;

                        ItemTopIndex[ListNo]++;
                        SelectedItemOffset[ListNo] = 0;
                        if (ItemTopIndex[ListNo] >= ItemCounts[ListNo]) {
                            ItemTopIndex[ListNo] = 0;
                        }
                        updown = 2;
                    } else if (e.KeyValue == init_up_key) {
                        if (SelectedItemOffset[ListNo] < 0) SelectedItemOffset[ListNo] = 0;

                        if (SelectedItemOffset[ListNo] > 0) {
                            SelectedItemOffset[ListNo] -= 1;
                        } else {
                            ItemTopIndex[ListNo] -= 1;
                        }
                        if (ItemTopIndex[ListNo] < 0) {
                            ItemTopIndex[ListNo] = ItemCounts[ListNo] - 1;
                        }
                        updown = 1;
                    }
                    ScrollMode = false;
                }

                // On the contact list, s_y and the offset are adjusted around letter bands so the
                // selected row and its band stay fully in view.
                if (ListNo == 1) {
                    // When the top row has a band, it is shown from its top edge with the
                    // highlight on it.
                    if (Addr[1][ItemTopIndex[1]].Height > Grid_Image.Height) {
                        //2列のときはスクロール位置を補正する
                        if (updown == 1) {
                            SelectedItemOffset[ListNo] = 0;
                            s_y[ListNo] = 0;
                        } else if (updown == 2) {
                            SelectedItemOffset[ListNo] = 0;
                            s_y[ListNo] = 0;
                        }
                    } else {
                        try {
                            // Going up onto a row whose neighbour above has a band scrolls that
                            // band into view. Otherwise the view shifts by one band height.
                            if (updown == 1) {
                                if (ItemTopIndex[1] - 1 >= 0) {
                                    if (Addr[1][ItemTopIndex[1] - 1].Height > Grid_Image.Height) {
                                        ItemTopIndex[ListNo]--;
                                        SelectedItemOffset[ListNo] = 1;
                                        s_y[ListNo] = -Grid_Image.Height;

                                    } else {
                                        s_y[ListNo] = Grid_Image3.Height;

                                    }
                                }

                            } else if (updown == 2) {


                                // Going down with band rows just above the selection shifts the
                                // view so both the band and the selected row fit. The case depends
                                // on which of the two rows above has a band.
                                if (ItemTopIndex[1] + SelectedItemOffset[1] - 2 >= 0) {
                                    if (Addr[1][ItemTopIndex[1] + SelectedItemOffset[1] - 1].Height > Grid_Image.Height) {
                                        if (SelectedItemOffset[1] > 0) {
                                            ItemTopIndex[ListNo] -= 1;
                                        } else {
                                            ItemTopIndex[ListNo] -= 1;
                                            SelectedItemOffset[ListNo] = 1;
                                        }
                                        s_y[ListNo] = -Grid_Image.Height;
                                    } else {
                                        if (Addr[1][ItemTopIndex[1] + SelectedItemOffset[1] - 2].Height > Grid_Image.Height) {
                                            if (Addr[1][ItemTopIndex[1] + SelectedItemOffset[1]].Height == Grid_Image.Height) {
                                                ItemTopIndex[ListNo]++;
                                                SelectedItemOffset[ListNo] = 0;
                                                s_y[ListNo] = Grid_Image3.Height;

                                            } else {
                                                SelectedItemOffset[ListNo] = 0;
                                                s_y[ListNo] = Grid_Image3.Height;

                                            }
                                        } else {
                                            SelectedItemOffset[ListNo] = 0;
                                            s_y[ListNo] = Grid_Image3.Height;

                                        }
                                    }
                                } else {
                                    if (ItemTopIndex[1] + SelectedItemOffset[1] - 1 >= 0) {
                                        if (Addr[1][ItemTopIndex[1] + SelectedItemOffset[1] - 1].Height > Grid_Image.Height) {
                                            if (SelectedItemOffset[1] > 0) {
                                                ItemTopIndex[ListNo] -= 1;
                                            } else {
                                                ItemTopIndex[ListNo] -= 1;
                                                SelectedItemOffset[ListNo] = 1;
                                            }
                                            s_y[ListNo] = -Grid_Image.Height;
                                        }
                                    }
                                }

                            }

                        } catch {

                        }
                    }
                }


                if (ScrollMode == false) {
                    if (ListNo < 2) {
                        // The custom enter key behaves like a tap: it opens the group or contact
                        // at the highlight.
                        if (e.KeyValue == init_enter_key) {
                            if ((ScrollMode == false) && SelectedItemOffset[ListNo] >= 0) {
                                if (ItemTopIndex[ListNo] + SelectedItemOffset[ListNo] < ItemCounts[ListNo]) {
                                    if (ListNo == 0) {
                                        ListNo = 1;
                                        ItemTopIndex[1] = 0;
                                        SelectedItemOffset[1] = 0;
                                        s_y[1] = 0;
                                        ThreadProc2();
                                        AddrSort(ref NameSort);

                                        gpaint();
                                        exflag = false;
                                        timer1.Enabled = true;
                                    } else {
                                        ListNo = 2;
                                        SelectMode = true;
                                        SelectedActionIndex = -1;
                                        old_sel2 = SelectedItemOffset[1];
                                        PIMRead();
                                        ListNo = 2;
                                        gpaint();
                                        exflag = false;
                                        timer1.Enabled = true;
                                    }
                                }
                            }
                        }

                        // The custom back key works only from the contact list here; on the detail
                        // pane it is handled below.
                        if (ListNo == 1 && e.KeyValue == init_back_key) {
                            if (ListNo > 0) {
                                SelectMode = false;
                                ScrollMode = false;
                                ListNo--;
                                lenX[1] = 0;
                                lenX[2] = 0;
                                lenX[3] = 0;
                                lenX[4] = 0;
                                exflag = false;
                                back_flag = false;
                                timer1.Enabled = true;
                            }
                        }
                        // Marks the key as handled so it does not also reach other handlers.
                        e.Handled = true;
                    }
                }
            } catch { }

            gpaint();
        } else {
            // Detail pane keys: back returns to the list, enter runs the action, and up or down
            // move SelectedActionIndex within 0 to the total count minus 1.
            try {
                if (e.KeyValue == init_back_key) {
                    if (ListNo > 0) {
                        SelectMode = false;
                        ScrollMode = false;
                        ListNo--;
                        lenX[1] = 0;
                        lenX[2] = 0;
                        lenX[3] = 0;
                        lenX[4] = 0;
                        exflag = false;
                        back_flag = false;
                        timer1.Enabled = true;
                    }
                }

                // Enter runs the highlighted action. telexec does nothing while the selection is
                // -1.
                if (e.KeyValue == init_enter_key) {
                    telexec();
                }
                // Up stops at the first action. Down stops at the last, and with no actions it
                // leaves -1.
                if (e.KeyCode == Keys.Up) {
                    if (m_scrollFlag || (init_use_device == Form1.DeviceType.AdvancedWzero3es || init_use_device == Form1.DeviceType.HybridWzero3)) {
                        SelectedActionIndex--;
                        if (SelectedActionIndex < 0) {
                            SelectedActionIndex = 0;
                        }
                    } else {
                        SelectedActionIndex--;
                        if (SelectedActionIndex < 0) {
                            SelectedActionIndex = 0;
                        }
                    }
                } else if (e.KeyCode == Keys.Down) {
                    if (m_scrollFlag || (init_use_device == Form1.DeviceType.AdvancedWzero3es || init_use_device == Form1.DeviceType.HybridWzero3)) {
                        // Both arms run the same steps; only the clamp to the total count matters.
                        SelectedActionIndex++;
                        if (SelectedActionIndex >= Ad.Count + Ad3.Count + Ad2.Count) {
                            SelectedActionIndex = Ad.Count + Ad3.Count + Ad2.Count - 1;
                        }
                    } else {
                        SelectedActionIndex++;
                        if (SelectedActionIndex >= Ad.Count + Ad3.Count + Ad2.Count) {
                            SelectedActionIndex = Ad.Count + Ad3.Count + Ad2.Count - 1;
                        }
                    }
                } else if (e.KeyValue == init_up_key) {
                    SelectedActionIndex--;
                    if (SelectedActionIndex < 0) {
                        SelectedActionIndex = 0;
                    }
                } else if (e.KeyValue == init_down_key) {

                    SelectedActionIndex++;
                    if (SelectedActionIndex >= Ad.Count + Ad3.Count + Ad2.Count) {
                        SelectedActionIndex = Ad.Count + Ad3.Count + Ad2.Count - 1;
                    }

                }
            } catch {
            }
            gpaint();
        }
    }//KeyUP

	//選択中の項目で電話・SMS・メール・Web・地図を起動する
	public void telexec()
	{
		// Runs the selected detail action. The index selects from Ad, Ad3 or Ad2 in that order.
		// Maps, short messages, mail, web and calls each build their own arguments, and with auto
		// close on, settings are saved and the form closes after a launch.
		if (SelectedActionIndex >= 0 && SelectedActionIndex < Ad.Count + Ad2.Count + Ad3.Count)
		{
			try
			{
				// mode 1 means dial directly through the phone API instead of starting a program.
				int mode = -1;
				string target = "";
				// Ad2 rows use the shortened map address instead of the full text shown on screen.
				if (SelectedActionIndex < Ad.Count)
				{
					target = Ad[SelectedActionIndex].TelNo;
				}
				else if (SelectedActionIndex < Ad.Count + Ad3.Count)
				{
					target = Ad3[SelectedActionIndex - Ad.Count].TelNo;
				}
				else if (SelectedActionIndex < Ad.Count + Ad3.Count + Ad2.Count)
				{
					target = Ad2[SelectedActionIndex - (Ad.Count + Ad3.Count)].AddrString;
				}
				// Quote marks are removed so the target cannot end the quoted part of the skin's
				// argument templates.
				target = target.Replace("\"", "");

				string args;
				string app = "";
				// Address rows: spaces and line breaks are removed, the rest is URI-escaped and
				// put into the map query in place of %ADDRESS%.
				if (SelectedActionIndex >= Ad.Count + Ad3.Count)
				{
					// Removing line breaks joins state, city and street into one search string.
					string query = target.Replace(" ", "");
					query = query.Replace("\n", "");
					query = query.Replace("\r", "");
					// EscapeUriString escapes non-ASCII characters and spaces but keeps reserved
					// URI characters as they are.
					args = skin_search_map_query.Replace("%ADDRESS%", Uri.EscapeUriString(query));
					app = skin_search_map_app;
				}
				else if (SelectedActionIndex >= Ad.Count)
				{
					// Short messages: formatting characters are removed from the number and the
					// skin header is put in front. Example: "(012) 345-6789" gives "0123456789".
					target = target.Replace(" ", "");
					target = target.Replace("(", "");
					target = target.Replace(")", "");
					target = target.Replace("-", "");
					target = target.Replace(".", "");
					args = skin_sms_header + target;
					app = skin_sms_app;
				}
				else if (Ad[SelectedActionIndex].TelType == 4)
				{
					// A mail header with %1 is a template: %1 becomes the address and %2 the
					// configured account. Otherwise the address is appended to the header, for
					// example "mailto:" plus the address.
					if (skin_mail_header.IndexOf("%1") >= 0)
						args = skin_mail_header.Replace("%1", target).Replace("%2", init_mail_account);
					else
						args = skin_mail_header + target;
					app = skin_mail_app;
				}
				else if (Ad[SelectedActionIndex].TelType == 5)
				{
					// Web rows pass the page text unchanged to the web program, or start it
					// directly when no program is set.
					args = target;
					app = skin_web_app;
				}
				else
				{
					// Calls: the number is cleaned like short messages and prefixed with the tel
					// header. The four device types listed in this test go through a program or
					// the header; all others dial with the phone API.
					target = target.Replace(" ", "");
					target = target.Replace("(", "");
					target = target.Replace(")", "");
					target = target.Replace("-", "");
					target = target.Replace(".", "");
					args = skin_tel_header + target;
					app = skin_tel_app;
					// mode 1 is set for every device type not listed in this test.
					if (init_use_device != Form1.DeviceType.Willcom03 && init_use_device != Form1.DeviceType.Wzero3 && init_use_device != Form1.DeviceType.AdvancedWzero3es && init_use_device != Form1.DeviceType.HybridWzero3)
					{
						mode = 1;
					}
				}

				// workflag marks that a launch has started.
				workflag = true;
				if (mode == 1)
				{
					try
					{
						// Phone.Talk places the call through the phone API. If it throws, the
						// catch leaves the form open.
						Phone phone = new Phone();
						phone.Talk(target);
						if (init_auto_close)
						{
							SaveSettings();
							Close();
						}
					}
					catch { }
				}
				else if (app != "")
				{
					try
					{
						// When a program is set it gets the built arguments. Auto close only
						// happens when the start call returns without throwing.
						Process.Start(app, args);
						if (init_auto_close)
						{
							SaveSettings();
							Close();
						}
					}
					catch { }
				}
				else
				{
					try
					{
						// With no program set, the argument string itself, such as a "tel:"
						// target, is started as the file name.
						Process.Start(args, null);
						if (init_auto_close)
						{
							SaveSettings();
							Close();
						}
					}
					catch { }
				}
			}
			catch
			{
			}
		}
	}

    /// <summary>
    /// Only for one device type does pressing the XCRAWL key set the hold flag; Form1_KeyUp clears
    /// it for every device.
    /// </summary>
    private void Form1_KeyDown(object sender, KeyEventArgs e) {
        if (init_use_device == Form1.DeviceType.AdvancedWzero3es && e.KeyValue == XCRAWL_KEYCODE) {
            m_scrollFlag = true;
            e.Handled = true;
        }
    }

    /// <summary>
    /// Closing goes through Form1_Closing, so settings are saved.
    /// </summary>
    private void menuItem4_Click(object sender, EventArgs e) {
        Close();
    }
	
	/// <summary>
	/// Sorts pane 1, then in one pass gives each row its height, marks the first row of each index
	/// character with a band, and fills the letter strip with each letter and its first row index.
	/// Example with type 2: "Abe", "Ando", "Baba" give strip [A, B] with rows [0, 2].
	/// </summary>
	private void AddrSort(ref bool flag)
	{
		scroll_index[1].Clear();
		scroll_index_no[1].Clear();
		// The flag is copied into every row before Sort, so all rows use the same key.
		NameSort = flag;
		foreach (AddressBook a in Addr[1])
		{
			a.namesort = flag;
		}

		// Row heights are reset below, so band flags from an earlier sort do not remain.
		Addr[1].Sort();
		int h = 0;
		char ch = '@';
		
		foreach (AddressBook a in Addr[1])
		{
			a.Height = Grid_Image.Height;
			a.TelType = 0;
			// The key's first character picks the index letter. ThreadProc2 makes both keys at
			// least one character long, so [0] always exists.
			a.IndexChar = flag ? a.Furigana[0] : a.CorpFurigana[0];
			// A row starts a new group when its raw letter differs from the last one. In type 3,
			// the folded letter is then compared again.
			if (a.IndexChar != ch)
			{
				// Type 3 folds characters into coarse groups: digits to '0'; ASCII letters and the
				// two numeric ranges beside them to 'A'; each later set of numeric ranges to the
				// heading character of its branch; anything else to the last fallback character.
				if (init_scroll_bar_type == 3)
				{
					// After folding, several raw letters can share a heading. Only the first row
					// of a heading gets a band and a strip entry.
					if (a.IndexChar >= '0' && a.IndexChar <= '9')
					{
						a.IndexChar = '0';
					}
					else if ((char.ToUpper(a.IndexChar) >= 'A' && char.ToUpper(a.IndexChar) <= 'Z') || ((a.IndexChar >= (char)65313 && a.IndexChar <= (char)65338) || (a.IndexChar >= (char)65345 && a.IndexChar <= (char)65370)))
					{
						a.IndexChar = 'A';
					}
					else if ((a.IndexChar >= (char)12449 && a.IndexChar <= (char)12458) || (a.IndexChar >= (char)65393 && a.IndexChar <= (char)65397) || (a.IndexChar >= (char)65383 && a.IndexChar <= (char)65387) || (a.IndexChar >= (char)12353 && a.IndexChar <= (char)12362))
					{
						a.IndexChar = 'ア';
					}
					else if ((a.IndexChar >= (char)12459 && a.IndexChar <= (char)12468) || (a.IndexChar >= (char)65398 && a.IndexChar <= (char)65402) || (a.IndexChar >= (char)12363 && a.IndexChar <= (char)12372))
					{
						a.IndexChar = 'カ';
					}
					else if ((a.IndexChar >= (char)12469 && a.IndexChar <= (char)12478) || (a.IndexChar >= (char)65403 && a.IndexChar <= (char)65407) || (a.IndexChar >= (char)12373 && a.IndexChar <= (char)12382))
					{
						a.IndexChar = 'サ';
					}
					else if ((a.IndexChar >= (char)12479 && a.IndexChar <= (char)12489) || (a.IndexChar >= (char)65408 && a.IndexChar <= (char)65412) || (a.IndexChar >= (char)12383 && a.IndexChar <= (char)12393))
					{
						a.IndexChar = 'タ';
					}
					else if ((a.IndexChar >= (char)12490 && a.IndexChar <= (char)12494) || (a.IndexChar >= (char)65413 && a.IndexChar <= (char)65417) || (a.IndexChar >= (char)12394 && a.IndexChar <= (char)12398))
					{
						a.IndexChar = 'ナ';
					}
					else if ((a.IndexChar >= (char)12495 && a.IndexChar <= (char)12509) || (a.IndexChar >= (char)65418 && a.IndexChar <= (char)65422) || (a.IndexChar >= (char)12399 && a.IndexChar <= (char)12413))
					{
						a.IndexChar = 'ハ';
					}
					else if ((a.IndexChar >= (char)12510 && a.IndexChar <= (char)12514) || (a.IndexChar >= (char)65423 && a.IndexChar <= (char)65427) || (a.IndexChar >= (char)12414 && a.IndexChar <= (char)12418))
					{
						a.IndexChar = 'マ';
					}
					else if ((a.IndexChar >= (char)12515 && a.IndexChar <= (char)12520) || (a.IndexChar >= (char)65428 && a.IndexChar <= (char)65430) || (a.IndexChar >= (char)65388 && a.IndexChar <= (char)65390) || (a.IndexChar >= (char)12419 && a.IndexChar <= (char)12424))
					{
						a.IndexChar = 'ヤ';
					}
					else if ((a.IndexChar >= (char)12521 && a.IndexChar <= (char)12525) || (a.IndexChar >= (char)65431 && a.IndexChar <= (char)65435) || (a.IndexChar >= (char)12425 && a.IndexChar <= (char)12429))
					{
						a.IndexChar = 'ラ';
					}
					else if ((a.IndexChar >= (char)12527 && a.IndexChar <= (char)12531) || (a.IndexChar >= (char)65436 && a.IndexChar <= (char)65437) || (a.IndexChar == (char)65382) || (a.IndexChar >= (char)12431 && a.IndexChar <= (char)12435))
					{
						a.IndexChar = 'ワ';
					}
					else
					{
						a.IndexChar = '記';
					}
					// Only a change of folded heading adds a band, so neighbouring raw letters in
					// one group share one header.
					if (ch != a.IndexChar)
					{
						a.Height = a.Height + Grid_Image3.Height;
						a.TelType = 1;
						ch = a.IndexChar;
						
						scroll_index[1].Add(ch);
						scroll_index_no[1].Add(h);
					}
				}
				else
				{
					// Types below 3 add a band and strip entry for every change of the raw first
					// character.
					a.Height = a.Height + Grid_Image3.Height;
					a.TelType = 1;
					ch = a.IndexChar;
					
					scroll_index[1].Add(ch);
					scroll_index_no[1].Add(h);
				}
			}
			// h is the row's index in the sorted list; the strip uses it to jump ItemTopIndex.
			h++;
		}
	}

    //--スキン設定--
	public bool UseFurigana = true;
	/// <summary>
	/// Use* booleans are worked out from the skin strings by ChangeSkin and read while drawing.
	/// </summary>
	public bool UseCorp = true;
	public bool UseProfFurigana = true;
	public bool UseProfCorp = true;

    /// <summary>
    /// UsePicture controls list thumbnails; either flag shows the detail photo column.
    /// </summary>
    public bool UsePicture = true;
    public bool UseAbsPicture=true;
    /// <summary>
    /// The open contact's detail photo. PIMRead frees it before making the next one.
    /// </summary>
    public Bitmap PhotoImage;

    /// <summary>
    /// The contact last opened with SelectMode set.
    /// </summary>
    public Contact SelContact;

    /// <summary>
    /// Picks the skin folder by screen width: 320 wide uses the square skin, wider than 240 the VGA
    /// skin, others the QVGA skin. A custom path with a skin.txt overrides this. It then reads
    /// skin.txt, loads the images and scales the placeholder. Missing files show a message and
    /// close the form.
    /// </summary>
    private void ChangeSkin() {
        string skin_path = init_skin_path + "\\skin.txt";
        string skin_dir = init_skin_path;
        //default

        if (ClientSize.Width == 320) {
            scSQ = true;
            scVGA = false;

            skin_path = default_skin_path_square + "\\skin.txt";
            skin_dir = default_skin_path_square;
        } else if (ClientSize.Width > 240) {
            scVGA = true;

            skin_path = default_skin_path_vga + "\\skin.txt";
            skin_dir = default_skin_path_vga;
        } else {
            scVGA = false;

            skin_path = default_skin_path_qvga + "\\skin.txt";
            skin_dir = default_skin_path_qvga;
        }

        // Only a path different from all three defaults counts as a custom skin, so a saved
        // default path still follows the current screen size.
        if ((init_skin_path != default_skin_path_vga) && (init_skin_path != default_skin_path_qvga) && (init_skin_path != default_skin_path_square)) {
            if (System.IO.File.Exists(init_skin_path + "\\skin.txt")) {
                skin_path = init_skin_path + "\\skin.txt";
                skin_dir = init_skin_path;
            }
        }


        // Without skin.txt the form cannot draw and closes after the message in the final else.
        if (System.IO.File.Exists(skin_path)) {
            try {
                // skin_version is set before parsing, so a skin.txt without a Version key counts
                // as version 3.
                skin_version = 3;
                // Skin files are read as UTF-8 in Japanese and as ASCII otherwise, so non-ASCII
                // font names only work in Japanese.
                using (System.IO.StreamReader sr = new System.IO.StreamReader(skin_path, (language == Language.Japanese) ? Encoding.UTF8 : Encoding.ASCII)) {
                    string str;
                    string[] str2;
                    while ((str = sr.ReadLine()) != null) {
                        if (str.Length > 0) {
                            if (str[0] != '#') {
                                // Any bad value stops the whole parse through the outer catch, and
                                // keys after it keep their earlier values.
                                str2 = str.Split('=');
                                //設定読み込み
                                switch (str2[0]) {
                                    case "Version":
                                        skin_version = Int32.Parse(str2[1]);
                                        break;
                                    case "FontName":
                                        skin_fontname = str2[1];
                                        break;
                                    case "FontSize":
                                        skin_fontsize = Int32.Parse(str2[1]);
                                        break;
                                    case "Address_Left":
                                        skin_address_left = Int32.Parse(str2[1]);
                                        break;

                                    case "Left_Margin":
                                        skin_left_margin = Int32.Parse(str2[1]);
                                        break;

                                    case "Name_Top":
                                        skin_name_top = Int32.Parse(str2[1]);
                                        break;

                                    case "Prof_Name_Top":
                                        skin_prof_name_top = Int32.Parse(str2[1]);
                                        break;
                                    case "Furigana_Top":
                                        skin_furigana_top = Int32.Parse(str2[1]);
                                        break;
                                    case "Furigana_FontSize":
                                        skin_furigana_fontsize = Int32.Parse(str2[1]);
                                        break;
                                    case "Use_Furigana":
                                        skin_use_furigana = str2[1].ToLower();
                                        break;
                                    case "Use_Prof_Furigana":
                                        skin_use_prof_furigana = str2[1].ToLower();
                                        break;
                                    case "Corp_FontSize":
                                        skin_corp_fontsize = Int32.Parse(str2[1]);
                                        break;
                                    case "Corp_Top":
                                        skin_corp_top = Int32.Parse(str2[1]);
                                        break;
                                    case "Use_Corp":
                                        skin_use_corp = str2[1].ToLower();
                                        break;
                                    case "Use_Prof_Corp":
                                        skin_use_prof_corp = str2[1].ToLower();
                                        break;
                                    case "TelNo_FontSize":
                                        skin_telno_fontsize = Int32.Parse(str2[1]);
                                        break;
                                    case "TelNo_Top":
                                        skin_telno_top = Int32.Parse(str2[1]);
                                        break;
                                    case "TelNo_Left":
                                        skin_telno_left = Int32.Parse(str2[1]);
                                        break;

                                    case "TelNo_Width":
                                        skin_telno_width = Int32.Parse(str2[1]);
                                        break;
                                    case "TelLabel_Right":
                                        skin_tellabel_right = Int32.Parse(str2[1]);
                                        break;

                                    case "Label_Top":
                                        skin_label_top = Int32.Parse(str2[1]);
                                        break;
                                    case "Label_Left":
                                        skin_label_left = Int32.Parse(str2[1]);
                                        break;
                                    case "Label_FontSize":
                                        skin_label_fontsize = Int32.Parse(str2[1]);
                                        break;
                                    case "Index_FontSize":
                                        skin_index_fontsize = Int32.Parse(str2[1]);
                                        break;
                                    // Colours are six hex digits, red, green, blue: "FF8000" gives
                                    // 255, 128 and 0.
                                    case "FontColor":
                                        skin_normal_color_r = Convert.ToInt32(str2[1].Substring(0, 2), 16);
                                        skin_normal_color_g = Convert.ToInt32(str2[1].Substring(2, 2), 16);
                                        skin_normal_color_b = Convert.ToInt32(str2[1].Substring(4, 2), 16);
                                        break;
                                    case "Selected_FontColor":
                                        skin_selected_color_r = Convert.ToInt32(str2[1].Substring(0, 2), 16);
                                        skin_selected_color_g = Convert.ToInt32(str2[1].Substring(2, 2), 16);
                                        skin_selected_color_b = Convert.ToInt32(str2[1].Substring(4, 2), 16);
                                        break;
                                    case "Reverse_FontColor":
                                        skin_reverse_color_r = Convert.ToInt32(str2[1].Substring(0, 2), 16);
                                        skin_reverse_color_g = Convert.ToInt32(str2[1].Substring(2, 2), 16);
                                        skin_reverse_color_b = Convert.ToInt32(str2[1].Substring(4, 2), 16);
                                        break;
                                    case "Label_FontColor":
                                        skin_label_color_r = Convert.ToInt32(str2[1].Substring(0, 2), 16);
                                        skin_label_color_g = Convert.ToInt32(str2[1].Substring(2, 2), 16);
                                        skin_label_color_b = Convert.ToInt32(str2[1].Substring(4, 2), 16);
                                        break;
                                    case "IndexColor":
                                        skin_index_color_r = Convert.ToInt32(str2[1].Substring(0, 2), 16);
                                        skin_index_color_g = Convert.ToInt32(str2[1].Substring(2, 2), 16);
                                        skin_index_color_b = Convert.ToInt32(str2[1].Substring(4, 2), 16);
                                        break;
                                    case "Reverse_IndexColor":
                                        skin_reverse_index_color_r = Convert.ToInt32(str2[1].Substring(0, 2), 16);
                                        skin_reverse_index_color_g = Convert.ToInt32(str2[1].Substring(2, 2), 16);
                                        skin_reverse_index_color_b = Convert.ToInt32(str2[1].Substring(4, 2), 16);
                                        break;
                                    case "Show_Picture":
                                        skin_show_picture = str2[1].ToLower();
                                        break;
                                    case "Show_Absolute_Address_Picture":
                                        skin_abs_show_picture = str2[1].ToLower();
                                        break;
                                    case "Picture_Margin":
                                        skin_picture_margin = Int32.Parse(str2[1]);
                                        break;
                                    case "Tel_Header":
                                        skin_tel_header = str2[1];
                                        break;
                                    case "Sms_Header":
                                        skin_sms_header = str2[1];
                                        break;
                                    case "Mail_Header":
                                        skin_mail_header = str2[1];
                                        break;
                                    case "Web_Header":
                                        skin_web_header = str2[1];
                                        break;
                                    case "Tel_App":
                                        skin_tel_app = str2[1];
                                        break;
                                    case "Sms_App":
                                        skin_sms_app = str2[1];
                                        break;
                                    case "Mail_App":
                                        skin_mail_app = str2[1];
                                        break;
                                    case "Web_App":
                                        skin_web_app = str2[1];
                                        break;
                                    case "SearchMap_App":
                                        skin_search_map_app = str2[1];
                                        break;
                                    case "SearchMap_Query":
                                        // The query may itself contain '=', so every part after
                                        // the key is joined again with '='. Example: "-URL
                                        // "?a=%ADDRESS%"" is rebuilt whole.
                                        bool needSeparator = false;
                                        skin_search_map_query = "";
                                        for (int part = 1; part < str2.Length; part++) {
                                            skin_search_map_query += needSeparator ? "=" : "";
                                            needSeparator = true;
                                            skin_search_map_query += str2[part];
                                        }

                                        break;
                                }
                            }
                        }
                    }
                    sr.Close();
                }
            } catch {
            }

            // bool.Parse accepts only "true" or "false" in any case, so another value throws out
            // of ChangeSkin from this line.
            UseFurigana = bool.Parse(skin_use_furigana.ToLower());
            UseCorp = bool.Parse(skin_use_corp.ToLower());
            UseProfFurigana = bool.Parse(skin_use_prof_furigana.ToLower());
            UseProfCorp = bool.Parse(skin_use_prof_corp.ToLower());
            UsePicture = bool.Parse(skin_show_picture.ToLower());
            UseAbsPicture = bool.Parse(skin_abs_show_picture.ToLower());

            // The screen flags are set again because the first selection only ran when choosing
            // the folder.
            if (ClientSize.Width == 320) {
                scSQ = true;
                scVGA = false;
            } else if (ClientSize.Width > 240) {
                scVGA = true;
            } else {
                scVGA = false;
            }


            // The offscreen bitmaps are created only when missing, so they keep the size of the
            // first activation.
            if (Off_Image == null) {
                Off_Image = new Bitmap((ClientSize.Width * 3), Size.Height);
            }
            if (Off_Image2 == null) {
                Off_Image2 = new Bitmap(((ClientSize.Width)), (Size.Height * 2));
            }


            // All sixteen required images are checked before any is opened, so a skin is loaded
            // fully or not at all; bar2.png is optional.
            bool flag = true;
            if (!System.IO.File.Exists(skin_dir + "\\back.png")) flag = false;
            if (!System.IO.File.Exists(skin_dir + "\\normal.png")) flag = false;
            if (!System.IO.File.Exists(skin_dir + "\\select.png")) flag = false;
            if (!System.IO.File.Exists(skin_dir + "\\label.png")) flag = false;
            if (!System.IO.File.Exists(skin_dir + "\\bar.png")) flag = false;
            if (!System.IO.File.Exists(skin_dir + "\\top_r_w.png")) flag = false;
            if (!System.IO.File.Exists(skin_dir + "\\top_r_b.png")) flag = false;
            if (!System.IO.File.Exists(skin_dir + "\\top_s_w.png")) flag = false;
            if (!System.IO.File.Exists(skin_dir + "\\top_s_b.png")) flag = false;
            if (!System.IO.File.Exists(skin_dir + "\\middle_n_w.png")) flag = false;
            if (!System.IO.File.Exists(skin_dir + "\\middle_n_b.png")) flag = false;
            if (!System.IO.File.Exists(skin_dir + "\\bottom_r_w.png")) flag = false;
            if (!System.IO.File.Exists(skin_dir + "\\bottom_r_b.png")) flag = false;
            if (!System.IO.File.Exists(skin_dir + "\\bottom_s_w.png")) flag = false;
            if (!System.IO.File.Exists(skin_dir + "\\bottom_s_b.png")) flag = false;
            if (!System.IO.File.Exists(skin_dir + "\\no_photo.png")) flag = false;

            if (flag) {
                System.IO.FileStream fs = new System.IO.FileStream((skin_dir + "\\back.png"), System.IO.FileMode.Open);
                Back_Image = new Bitmap(fs);
                fs.Close();
                fs = new System.IO.FileStream((skin_dir + "\\normal.png"), System.IO.FileMode.Open);
                Grid_Image = new Bitmap(fs);
                fs.Close();
                fs = new System.IO.FileStream((skin_dir + "\\select.png"), System.IO.FileMode.Open);
                Grid_Image2 = new Bitmap(fs);
                fs.Close();
                fs = new System.IO.FileStream((skin_dir + "\\label.png"), System.IO.FileMode.Open);
                Grid_Image3 = new Bitmap(fs);
                fs.Close();
                fs = new System.IO.FileStream((skin_dir + "\\bar.png"), System.IO.FileMode.Open);
                Grid_Image4 = new Bitmap(fs);
                fs.Close();

                // Without bar2.png panes 1 and 2 use the same bar as pane 0.
                if (System.IO.File.Exists(skin_dir + "\\bar2.png")) {
                    fs = new System.IO.FileStream((skin_dir + "\\bar2.png"), System.IO.FileMode.Open);
                    Grid_Image5 = new Bitmap(fs);
                    fs.Close();
                } else {
                    fs = new System.IO.FileStream((skin_dir + "\\bar.png"), System.IO.FileMode.Open);
                    Grid_Image5 = new Bitmap(fs);
                    fs.Close();
                }

                fs = new System.IO.FileStream((skin_dir + "\\top_r_w.png"), System.IO.FileMode.Open);
                Sel_Top_Round_Image_W = new Bitmap(fs);
                fs.Close();
                fs = new System.IO.FileStream((skin_dir + "\\top_r_b.png"), System.IO.FileMode.Open);
                Sel_Top_Round_Image_B = new Bitmap(fs);
                fs.Close();
                fs = new System.IO.FileStream((skin_dir + "\\top_s_w.png"), System.IO.FileMode.Open);
                Sel_Top_Square_Image_W = new Bitmap(fs);
                fs.Close();
                fs = new System.IO.FileStream((skin_dir + "\\top_s_b.png"), System.IO.FileMode.Open);
                Sel_Top_Square_Image_B = new Bitmap(fs);
                fs.Close();
                fs = new System.IO.FileStream((skin_dir + "\\middle_n_w.png"), System.IO.FileMode.Open);
                Sel_Middle_Normal_Image_W = new Bitmap(fs);
                fs.Close();
                fs = new System.IO.FileStream((skin_dir + "\\middle_n_b.png"), System.IO.FileMode.Open);
                Sel_Middle_Normal_Image_B = new Bitmap(fs);
                fs.Close();
                fs = new System.IO.FileStream((skin_dir + "\\bottom_r_w.png"), System.IO.FileMode.Open);
                Sel_Bottom_Round_Image_W = new Bitmap(fs);
                fs.Close();
                fs = new System.IO.FileStream((skin_dir + "\\bottom_r_b.png"), System.IO.FileMode.Open);
                Sel_Bottom_Round_Image_B = new Bitmap(fs);
                fs.Close();
                fs = new System.IO.FileStream((skin_dir + "\\bottom_s_w.png"), System.IO.FileMode.Open);
                Sel_Bottom_Square_Image_W = new Bitmap(fs);
                fs.Close();
                fs = new System.IO.FileStream((skin_dir + "\\bottom_s_b.png"), System.IO.FileMode.Open);
                Sel_Bottom_Square_Image_B = new Bitmap(fs);
                fs.Close();

                fs = new System.IO.FileStream((skin_dir + "\\no_photo.png"), System.IO.FileMode.Open);
                No_Photo_Image = new Bitmap(fs);
                fs.Close();

                // scrollh follows the row image, so AddrInit's maxlines fits the skin's row
                // height.
                scrollh = Grid_Image.Height;

                int nw=No_Photo_Image.Width;
                int nh=No_Photo_Image.Height;
                double rate ;
                // The placeholder uses the same 4:3 fitting rule as contact photos, at title bar
                // height.
                if(nw/4*3>nh)
                    rate=((double)(Grid_Image4.Height-skin_picture_margin*2))/3*4/nw;
                else
                    rate=((double)(Grid_Image4.Height-skin_picture_margin*2))/nh;
                No_Photo_Image2 = new Bitmap((int)Math.Round(nw * rate), (int)Math.Round(nh * rate));
                Graphics g2 = Graphics.FromImage(No_Photo_Image2);
                Rectangle crect = new Rectangle(0, 0, No_Photo_Image2.Width, No_Photo_Image2.Height);
                g2.DrawImage(No_Photo_Image, crect, new Rectangle(0, 0, No_Photo_Image.Width, No_Photo_Image.Height), GraphicsUnit.Pixel);
                g2.Dispose();

            } else {
                 // After a failed load the default VGA path is saved, so the next start tries the
                 // default skin.
                 MessageBox.Show((language == Language.Japanese) ? "スキンが見つかりませんでした。デフォルトに戻します。" : "Skin is not found.Setting use default", "iPhBook", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                init_skin_path = default_skin_path_vga;
                Close();
            }
        } else {
             // With no skin.txt at all the form closes; SaveSettings then stores the default VGA
             // path.
             MessageBox.Show((language == Language.Japanese) ? "スキンがインストールされていないため起動できませんでした。" : "Skin is not install.", "iPhBook", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            init_skin_path = default_skin_path_vga;
            Close();
        }
        // Repaints the splash or the panes with the new skin, depending on Loading.
        gpaint3();
    }

    /// <summary>
    /// Shows the Form3 dialog. kanpa is passed in and read back afterwards, and label4 is shown
    /// when it is set.
    /// </summary>
    private void menuItem15_Click(object sender, EventArgs e) {
        workflag = true;
        Form3 f3 = new Form3();
        // Both arms copy the same value.
        if (kanpa)
            f3.kanpa = kanpa;
        else
            f3.kanpa = kanpa;
        if (kanpa)
            f3.label4.Visible = true;
        f3.ShowDialog();
        kanpa = f3.kanpa;
        f3.Dispose();
        workflag = false;
    }

    /// <summary>
    /// Stops the animation while another window is in front; Form1_Activated turns it on again.
    /// </summary>
    private void Form1_Deactivate(object sender, EventArgs e) {
        SelectMode = false;
        timer1.Enabled = false;
    }

    /// <summary>
    /// Runs on every activation. It shows the splash, forces the 0-degree orientation, loads the
    /// skin and contacts once, restarts the timer, closes the input method and then re-enables
    /// drawing.
    /// </summary>
    private void Form1_Activated(object sender, EventArgs e) {
        gpaint2();
        exflag = false;
        Loading = true;
        // Orientation is reset to 0 degrees because the layout uses fixed widths for portrait
        // screens.
        if (SystemSettings.ScreenOrientation != Microsoft.WindowsCE.Forms.ScreenOrientation.Angle0) {
            SystemSettings.ScreenOrientation = Microsoft.WindowsCE.Forms.ScreenOrientation.Angle0;
        }

        // Skin first, then contacts, because ThreadProc and AddrSort read the skin's row heights.
        if (FirstStart) {
            if (initflag) {
                initflag = false;
                ChangeSkin();
                gpaint2();
                AddrInit();
                gpaint2();
            }
        }

        timer1.Interval = 66;
        timer1.Enabled = true;

        // Closes the input method window for the current focus.
        WCE_ImmSetOpenStatus(IntPtr.Zero, 0);

        numflag = false;

        // Clearing Loading and setting exflag lets gpaint render panes again.
        Loading = false;
        exflag = true;
    }

    /// <summary>
    /// Settings are saved on every close, including those from telexec and skin errors.
    /// </summary>
    private void Form1_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
        SaveSettings();
    }

    /// <summary>
    /// Writes every setting to init.txt, replacing the file. Form1_Load reads the same keys back;
    /// key codes are written in hex and device types by name.
    /// </summary>
    private void SaveSettings() {
        string ps = AppPath + "\\init.txt";
        // The file is created first if it does not exist, so the writer below starts from a file.
        if (System.IO.File.Exists(ps) == false) {
            System.IO.File.Create(ps).Close();
        }


        try {
            // Encoding follows the language, like ChangeSkin's reader. Any error while writing is
            // ignored and the old file may be lost.
            using (System.IO.StreamWriter sw = new System.IO.StreamWriter(ps, false, (language == Language.Japanese) ? Encoding.UTF8 : Encoding.ASCII)) {
                string l;

                sw.WriteLine("SkinPath=" + init_skin_path);

                // ItemLocation saves only the top row of the contact list, not the selection.
                sw.WriteLine("ItemLocation=" + ItemTopIndex[1].ToString());

                sw.WriteLine("SelectGroup=" + Convert.ToString(init_select_group));

                // GroupNo is the absolute group row, which AddrInit restores as an offset from top
                // 0.
                sw.WriteLine("GroupNo=" + (ItemTopIndex[0] + SelectedItemOffset[0]).ToString());

                sw.WriteLine("LRSense=" + init_lr_sense.ToString());

                sw.WriteLine("SortType=" + (NameSort ? "1" : "0"));

                sw.WriteLine("YomiNotUse=" + (init_yomi_not_use ? "1" : "0"));

                sw.WriteLine("AutoClose=" + init_auto_close.ToString());

                // Hex form, matching the base-16 parsing in Form1_Load.
                sw.WriteLine("UpKeyCode=" + Convert.ToString(init_up_key, 16));

                sw.WriteLine("DownKeyCode=" + Convert.ToString(init_down_key, 16));

                sw.WriteLine("EnterKeyCode=" + Convert.ToString(init_enter_key, 16));

                sw.WriteLine("BackKeyCode=" + Convert.ToString(init_back_key, 16));

                // Device names are the strings Form1_Load compares against, so both places must
                // use the same spellings.
                switch (init_use_device) {
                    case Form1.DeviceType.HybridWzero3:
                        sw.WriteLine("UseDeviceType=HybridW-ZERO3");
                        break;

                    case Form1.DeviceType.Willcom03:
                        sw.WriteLine("UseDeviceType=Willcom03");
                        break;

                    case Form1.DeviceType.AdvancedWzero3es:
                        sw.WriteLine("UseDeviceType=Advanced/W-ZERO3es");
                        break;

                    case Form1.DeviceType.Wzero3:
                        sw.WriteLine("UseDeviceType=W-ZERO3");
                        break;

                    case Form1.DeviceType.SoftbankMobile:
                        sw.WriteLine("UseDeviceType=SoftbankMobile");
                        break;

                    case Form1.DeviceType.EMobile_S21HT:
                        sw.WriteLine("UseDeviceType=EMobile_S21HT");
                        break;

                    case Form1.DeviceType.docomo_T01A:
                        sw.WriteLine("UseDeviceType=docomo_T01A");
                        break;

                    case Form1.DeviceType.Other:
                        sw.WriteLine("UseDeviceType=Other");
                        break;
                }

                sw.WriteLine("AutoStopSense=" + init_autostop_sense.ToString());

                sw.WriteLine("ScrollBarType=" + init_scroll_bar_type.ToString());

                sw.WriteLine("Help=" + init_help_mode.ToString());

                sw.WriteLine("NameOrder=" + ((nameorder == Order.First_Last) ? "0" : "1"));

                sw.WriteLine("MailAccount=" + init_mail_account);


                // The Billing and Notify lines are written only when kanpa is true, so saving with
                // it false drops them and the next load keeps their defaults.
                if (kanpa) {
                    l = ("Billing=" + kanpa.ToString());
                    sw.WriteLine(l);

                    l = ("Notify=" + notifyicon.ToString());
                    sw.WriteLine(l);

                    sw.Close();
                }
            }
        } catch {
        }
    }

    /// <summary>
    /// Only records that the screen is no longer at 0 degrees; CheckOrientation acts on the flag.
    /// </summary>
    private void Form1_Resize(object sender, EventArgs e) {
        if (SystemSettings.ScreenOrientation != Microsoft.WindowsCE.Forms.ScreenOrientation.Angle0) {
            this.orientationChanged = true;
        }
    }

    /// <summary>
    /// Puts the screen back to 0 degrees if a change was recorded. Returns false only when that
    /// setting throws.
    /// </summary>
    private bool CheckOrientation() {
        if (orientationChanged) {
            try {
                SystemSettings.ScreenOrientation = Microsoft.WindowsCE.Forms.ScreenOrientation.Angle0;
                orientationChanged = false;

            } catch (Exception) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Toggles the help box and its menu check mark, and redraws at once. SaveSettings stores the
    /// value.
    /// </summary>
    private void menuItem40_Click(object sender, EventArgs e) {
        init_help_mode = !init_help_mode;
        menuItem40.Checked = init_help_mode;
        gpaint();
    }

    /// <summary>
    /// Frees the designer components, then the base form.
    /// </summary>
    protected override void Dispose(bool disposing) {
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Designer setup: builds the two-entry soft-key menu, links the menu items and the timer to
    /// their handlers, and hooks every form event used above. KeyPreview lets the form see keys
    /// first.
    /// </summary>
    private void InitializeComponent() {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
        this.mainMenu1 = new System.Windows.Forms.MainMenu();
        this.menuItem2 = new System.Windows.Forms.MenuItem();
        this.menuItem40 = new System.Windows.Forms.MenuItem();
        this.menuItem15 = new System.Windows.Forms.MenuItem();
        this.menuItem24 = new System.Windows.Forms.MenuItem();
        this.menuItem4 = new System.Windows.Forms.MenuItem();
        this.menuItem3 = new System.Windows.Forms.MenuItem();
        this.timer1 = new System.Windows.Forms.Timer();
        this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
        this.SuspendLayout();
        // 
        // mainMenu1
        // 
        this.mainMenu1.MenuItems.Add(this.menuItem2);
        this.mainMenu1.MenuItems.Add(this.menuItem3);
        // 
        // menuItem2
        // 
        this.menuItem2.MenuItems.Add(this.menuItem40);
        this.menuItem2.MenuItems.Add(this.menuItem15);
        this.menuItem2.MenuItems.Add(this.menuItem24);
        this.menuItem2.MenuItems.Add(this.menuItem4);
        resources.ApplyResources(this.menuItem2, "menuItem2");
        // 
        // menuItem40
        // 
        resources.ApplyResources(this.menuItem40, "menuItem40");
        this.menuItem40.Click += new System.EventHandler(this.menuItem40_Click);
        // 
        // menuItem15
        // 
        resources.ApplyResources(this.menuItem15, "menuItem15");
        this.menuItem15.Click += new System.EventHandler(this.menuItem15_Click);
        // 
        // menuItem24
        // 
        resources.ApplyResources(this.menuItem24, "menuItem24");
        // 
        // menuItem4
        // 
        resources.ApplyResources(this.menuItem4, "menuItem4");
        this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
        // 
        // menuItem3
        // 
        resources.ApplyResources(this.menuItem3, "menuItem3");
        this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
        // 
        // timer1
        // 
        this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
        // 
        // openFileDialog1
        // 
        this.openFileDialog1.FileName = "openFileDialog1";
        // 
        // Form1
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        resources.ApplyResources(this, "$this");
        this.KeyPreview = true;
        this.Menu = this.mainMenu1;
        this.Name = "Form1";
        this.Deactivate += new System.EventHandler(this.Form1_Deactivate);
        this.Load += new System.EventHandler(this.Form1_Load);
        this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseUp);
        this.Paint += new System.Windows.Forms.PaintEventHandler(this.Form1_Paint);
        this.Activated += new System.EventHandler(this.Form1_Activated);
        this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseDown);
        this.Closing += new System.ComponentModel.CancelEventHandler(this.Form1_Closing);
        this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Form1_KeyUp);
        this.Resize += new System.EventHandler(this.Form1_Resize);
        this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseMove);
        this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form1_KeyDown);
        this.ResumeLayout(false);
    }

    /// <summary>
    /// Device types that change short-message rows, dialing and key handling. init.txt stores them
    /// as name strings, so the numbers are not part of the file format.
    /// </summary>
    public enum DeviceType : int {
        HybridWzero3 = 0,
        docomo_T01A = 1,
        Willcom03 = 2,
        AdvancedWzero3es = 3,
        Wzero3 = 4,
        SoftbankMobile = 5,
        EMobile_S21HT = 6,
        Other = 7,
    }

    /// <summary>
    /// UI language, picked from the culture in Form1_Load. It decides every label, plus the file
    /// encodings.
    /// </summary>
    public enum Language : int {
        English = 0,
        Japanese = 1,
    }

    /// <summary>
    /// Name order. SaveSettings writes 0 for first-last and 1 for last-first under NameOrder.
    /// </summary>
    public enum Order : int {
        First_Last = 0,
        Last_First = 1,
    }
}
}
