namespace Brimera.ApplicationObjects
{
    /// <summary>
    /// Section du lanceur à laquelle appartient une tuile (cf. TouchApplicationHelper.GetTouchApplications).
    /// </summary>
    public enum ESystemSection
    {
        Null = 0,
        App,
        LocalAdmin,
        ProductAdmin,
        ReferentialAdmin,
        PreparationScreen,
        Stock,
        Statistic,
        UserStatistics,
        DataControl,
        UserRemoteRequest,
        Manual,
        MyCashIn
    }
}
