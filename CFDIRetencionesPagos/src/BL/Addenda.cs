/*
 * Collects child elements keyed by their Id so that the inherited XML rendering emits them.
 */
namespace CFDIRetencionesPagos.BL
{
    public class Addenda : Element
    {
        public Addenda()
        {
                 
        }

        public void AgregarAddenda(Element Addenda)
        {
            // Dictionary.Add throws when the Id is null or already present.
            Childs.Add(Addenda.Id, Addenda);
        }
    }
}
