/*
 * Builds a carousel promotion from an id. Its type is parsed from the id ignoring case, and an id
 * that does not parse gives Unknown. Its image path and display time come from the first
 * configured promotion with the same id, also ignoring case. IsInstalled and Image are set later
 * and notify the view.
 */
namespace Com.Hp.Evraria.Briberix.Ins.Presentation.ViewModels
{
    using System;
    using System.Linq;
    using System.Windows.Media;
    using Com.Hp.Evraria.Briberix.Ins.Infrastructure.Application;
    using Com.Hp.Evraria.Briberix.Ins.Model.AppSettings;
    using Com.Hp.Evraria.Briberix.Ins.Presentation.Enumerators;

    /// <summary>
    /// A promotion of the carousel, from the configuration's promotion of the same id.
    /// </summary>
    public class PromotionConfiguration : ViewModelBase
    {
        private bool isInstalled;
        private ImageSource image;

        public PromotionConfiguration(string promotionId)
        {
            HPDIIPromotionType type;
            this.PromotionType = Enum.TryParse(promotionId, true, out type) ? type : HPDIIPromotionType.Unknown;
            // With no matching promotion, ImagePath is null and Time is 0. Because Enum.TryParse
            // also accepts numeric strings, a digit id can still get a known type.
            Promotion promotion = ConfigManager.ConfigData.PromotionList.FirstOrDefault(p => string.Equals(p.Id, promotionId, StringComparison.OrdinalIgnoreCase));
            this.ImagePath = promotion?.ImagePath;
            this.Time = promotion?.Time ?? 0;
        }

        public HPDIIPromotionType PromotionType { get; }

        public string ImagePath { get; }

        public int Time { get; }

        public bool IsInstalled
        {
            get { return this.isInstalled; }
            // Notifies on every set, even when the value is unchanged.
            set { this.isInstalled = value; this.OnPropertyChanged("IsInstalled"); }
        }

        public ImageSource Image
        {
            get { return this.image; }
            set { this.image = value; this.OnPropertyChanged("Image"); }
        }
    }
}
