/*
 * Stadium pitch surfaces, numbered from 1, so zero matches none.
 */
namespace FootballManagement
{
    public enum StadiumFieldType
    {
        Dirt = 1,
        Grass,
        PVC,
        Parquet
    }
}
