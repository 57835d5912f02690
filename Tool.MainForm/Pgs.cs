// Placeholder settings pages: Stg names these pages, but their content is not part of this
// program's code. Each is an empty page with the shared base; Sql is the one real page.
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
    internal class Pg : UserControl, IUc
    {
        public Action<IUc, Ssm, bool> Gdv { get; set; } = (t, m, b) => { };

        public Func<IUc, Ssm, Rcm> Sdv { get; set; } = (t, m) => new Rcm();

        public Pg()
        {
            Name = GetType().Name;
        }
    }

    internal class Dft : Pg { }
    internal class Crh : Pg { }
    internal class Ssc : Pg { }
    internal class Aus : Pg { }
    internal class Fsp : Pg { }
    internal class Sag : Pg { }
    internal class Slk : Pg { }
    internal class Svd : Pg { }
    internal class Msl : Pg { }
    internal class Ecd : Pg { }
    internal class Srq : Pg { }
    internal class Dcs : Pg { }
    internal class Scf : Pg { }
    internal class Dcd : Pg { }
    internal class Rsr : Pg { }
    internal class Rrp : Pg { }
    internal class Edg : Pg { }
    internal class Rds : Pg { }
    internal class Hlk : Pg { }
    internal class Itc : Pg { }
    internal class Kls : Pg { }
    internal class Qrp : Pg { }
    internal class Srr : Pg { }
    internal class Sqi : Pg { }
    internal class Sri : Pg { }
    internal class Tdk : Pg { }
    internal class Ilk : Pg { }
    internal class Skl : Pg { }
    internal class Str : Pg { }
    internal class Stns : Pg { }
    internal class Gf : Pg { }
    internal class Srn : Pg { }
    internal class Btd : Pg { }
    internal class Brr : Pg { }
    internal class Spy : Pg { }
    internal class Rce : Pg { }
    internal class Mfs : Pg { }
}
