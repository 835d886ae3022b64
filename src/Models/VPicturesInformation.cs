using System;
using System.Data.Linq.Mapping;

namespace DORDARIO.DzIMAGE.DzImageViewer.Models
{
    /// <summary>
    /// One row of the database view VPicturesInformation: the picture and what its printed page shows.
    /// </summary>
    [Table(Name = "VPicturesInformation")]
    public class VPicturesInformation
    {
        [Column(IsPrimaryKey = true)]
        public int Id { get; set; }

        [Column]
        public bool DeletFlag { get; set; }

        [Column]
        public bool? IsMovie { get; set; }

        [Column]
        public string ImagePath { get; set; }

        [Column]
        public int? Orientation { get; set; }

        [Column]
        public DateTime? CaptureDate { get; set; }

        [Column]
        public string Parts { get; set; }

        [Column]
        public string IssueSize { get; set; }

        [Column]
        public string Comment { get; set; }

        [Column]
        public string Remark { get; set; }

        /// <summary>Path of the camera model's icon image.</summary>
        [Column]
        public string CameraModelIcon { get; set; }

        /// <summary>Path of the capture mode's icon image.</summary>
        [Column]
        public string CaptureModeIcon { get; set; }
    }
}
