namespace TelmeRo.ProjectClasses.Podstawowe
{
    public class Odcinek
    {
    }
}
