/*
 * Exposes low-level calls to a built-in printer, covering setup and status, font size and spacing,
 * text output, paper feed, gray level and paper cutting.
 */
namespace JalvoVan.Services.Dependency
{
    public interface IEmbeddedPrinter
    {
        void Init();

        int GetStatus();

        void FontSetNormal();

        void FontSetBig();

        void FontSetLittle();

        /// <summary>
        /// Both spacings are sbyte, so each is limited to the range -128 through 127.
        /// </summary>
        void SpaceSet(sbyte wordSpace, sbyte lineSpace);

        void PrintStr(string str, string charset);

        void Step(int step);

        int Start();

        void LeftIndents(short indent);

        int GetDotLine();

        void SetGray(int level);

        void CutPaper(int mode);

        int GetCutMode();
    }
}
