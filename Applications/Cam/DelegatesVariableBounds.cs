namespace TALLENEX.Applications.Cam
{
}
