// Placeholder settings pages: Settings names these pages, but their content is not part of this
// program's code. Each is an empty page with the shared base; DynamicLinkPage is the one real page.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Tool.Models;

namespace Tool.MainForm
{
    /// <summary>
    /// 配置页基类：Name为类名，读写不改动配置
    /// </summary>
    [ToolboxItem(false)]
    internal class BasePage : UserControl, IPage
    {
        /// <summary>
        /// No-op default, so a page that never sets it can still be called without a null check.
        /// </summary>
        public Action<IPage, Ssm, bool> BindData { get; set; } = (t, m, b) => { };

        public Func<IPage, Ssm, SaveResult> GetData { get; set; } = (t, m) => new SaveResult();

        public BasePage()
        {
            // GetType gives the runtime type, so each subclass is named after itself, e.g. Dft
            // gets "Dft"; renaming a class changes its Name.
            Name = GetType().Name;
        }
    }

    /// <summary>
    /// Each class below only adds a distinct type and Name; all share the no-op defaults.
    /// </summary>
    internal class Dft : BasePage { }
    internal class Crh : BasePage { }
    internal class Ssc : BasePage { }
    internal class Aus : BasePage { }
    internal class Fsp : BasePage { }
    internal class Sag : BasePage { }
    internal class Slk : BasePage { }
    internal class Svd : BasePage { }
    internal class Msl : BasePage { }
    internal class Ecd : BasePage { }
    internal class Srq : BasePage { }
    internal class Dcs : BasePage { }
    internal class Scf : BasePage { }
    internal class Dcd : BasePage { }
    internal class Rsr : BasePage { }
    internal class Rrp : BasePage { }
    internal class Edg : BasePage { }
    internal class Rds : BasePage { }
    internal class Hlk : BasePage { }
    internal class Itc : BasePage { }
    internal class Kls : BasePage { }
    internal class Qrp : BasePage { }
    internal class Srr : BasePage { }
    internal class Sqi : BasePage { }
    internal class Sri : BasePage { }
    internal class Tdk : BasePage { }
    internal class Ilk : BasePage { }
    internal class Skl : BasePage { }
    internal class Str : BasePage { }
    internal class Stns : BasePage { }
    internal class Gf : BasePage { }
    internal class Srn : BasePage { }
    internal class Btd : BasePage { }
    internal class Brr : BasePage { }
    internal class Spy : BasePage { }
    internal class Rce : BasePage { }
    internal class Mfs : BasePage { }
}
