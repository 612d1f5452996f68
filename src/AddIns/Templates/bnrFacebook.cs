using System;
using System.Drawing;
using System.Windows.Forms;

namespace AddinExpress.AddIns.Templates
{
    /// <summary>A "like us" banner: shows its picture; a click opens the GotoFacebook page.</summary>
    public class bnrFacebook : UserControl
    {
        public string GotoFacebook { get; set; }
        public bool LikeUsClicked { get; private set; }

        public Image BannerPicture
        {
            get { return BackgroundImage; }
            set { BackgroundImage = value; }
        }

        public ImageLayout BannerPictureLayout
        {
            get { return BackgroundImageLayout; }
            set { BackgroundImageLayout = value; }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // The flag is set before the page opens, so it stays true even if Open throws.
            LikeUsClicked = true;
            RegistratorInfo.Open(GotoFacebook);
        }
    }
}
