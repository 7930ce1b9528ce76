/*
 * Copies a Character's HP, max HP, attack and defense into four Text fields every frame, doing
 * nothing while character is null. The field is protected, so only this class or a derived one can
 * assign it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterUI : MonoBehaviour
{
    protected Character character;

    // 以下、ステータス表示用
    [SerializeField] protected Text HPValue;
    [SerializeField] protected Text HPMaxValue;
    [SerializeField] protected Text ATKValue;
    [SerializeField] protected Text DEFValue;

    void Start()
    {
    }

    void Update()
    {
        if (character == null) { return; }

        HPValue.text = character.GetHP().ToString();
        HPMaxValue.text = character.GetHPMax().ToString();
        ATKValue.text = character.GetAtk().ToString();
        DEFValue.text = character.GetDef().ToString();
    }
}
