namespace EllaRen.Core.Models
{
    /// <summary>
    /// Carries nothing beyond the Transponder base type.
    /// </summary>
    public class Texas4C : Transponder
    {
    }
}
