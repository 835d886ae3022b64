-- Schema that PicturePrintWindow reads: a table of pictures and the view VPicturesInformation over it.
CREATE TABLE dbo.Pictures (
    Id int IDENTITY(1, 1) NOT NULL PRIMARY KEY,
    DeletFlag bit NOT NULL DEFAULT 0,
    IsMovie bit NULL,
    ImagePath nvarchar(260) NULL,
    Orientation int NULL,
    CaptureDate datetime NULL,
    Parts nvarchar(200) NULL,
    IssueSize nvarchar(200) NULL,
    Comment nvarchar(max) NULL,
    Remark nvarchar(max) NULL,
    CameraModelIcon nvarchar(260) NULL,
    CaptureModeIcon nvarchar(260) NULL
);
GO

CREATE VIEW dbo.VPicturesInformation AS
SELECT Id, DeletFlag, IsMovie, ImagePath, Orientation, CaptureDate, Parts, IssueSize,
       Comment, Remark, CameraModelIcon, CaptureModeIcon
FROM dbo.Pictures;
GO
