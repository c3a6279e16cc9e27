/*
 * Declares a void callback that takes three bool arguments.
 */
namespace VelvoVo.Controls
{
    public delegate void OdswiezDelegeate(bool warunek, bool warunek2, bool wstaw);
}
