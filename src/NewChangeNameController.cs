/*
 * Fills the name field with a random name from the parameterless generator.
 */
using UnityEngine;

public class NewChangeNameController : MonoBehaviour
{
    public UIInput input_name;
    public RandomNameController randomNameController;
    public void randomName()
    {
        input_name.value = randomNameController.getRandomName();
    }

}
