// Stand-in for OLE's stdole: the picture type that ribbon image callbacks return.
namespace stdole
{
    public interface IPictureDisp
    {
    }
}
