namespace TalviVel.UI.Shared.Utility.Mapper
{
    /// <summary>Maps a TFrom object to a TTo object.</summary>
    public interface IMapper<TFrom, TTo>
    {
        /// <summary>Maps <paramref name="instance"/> to a new TTo.</summary>
        TTo Map(TFrom instance);

        /// <summary>Maps <paramref name="from"/> into <paramref name="to"/>, creating it when null.</summary>
        void Map(TFrom from, ref TTo to);
    }
}
