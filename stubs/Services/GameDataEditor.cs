// Stand-in for the data editor's generated data classes (GameDataEditor): the cars' and the maps'
// records, with the unlocked flag that the scripts read.
namespace GameDataEditor
{
    public class GDECarData
    {
        public bool isunlcok;
    }

    public class GDESceneDataData
    {
        public bool isunlcok;
    }
}
