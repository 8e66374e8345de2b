/*
 * Offers Initialize and Terminate methods whose bodies are empty, so calling them has no effect.
 */
namespace BIMReviewAdvanceSteelAddin
{
    public sealed class BIMReviewApplication
    {
        public void Initialize()
        {

        }

        public void Terminate()
        {

        }
    }
}
