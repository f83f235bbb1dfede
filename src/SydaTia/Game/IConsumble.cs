/*
 * An item of a PropItmeEnum kind, with an id and count, used through DoUse.
 */
namespace SydaTia.Game
{
    public interface IConsumble
    {
        PropItmeEnum ConsumeType { get; }

        string Id { get; }

        int Count { get; }

        void DoUse();

        string GetIconName();
    }
}
