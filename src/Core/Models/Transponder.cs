namespace EllaRen.Core.Models
{
    /// <summary>
    /// Common base; Program lists the properties of any result data of this type.
    /// </summary>
    public abstract class Transponder
    {
    }
}
