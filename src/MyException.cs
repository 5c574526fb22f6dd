/*
 * Switches objects between shown-and-tappable and hidden-and-untappable by toggling their renderer
 * and collider together. It skips whichever of the two is absent and leaves the object active, so
 * GameObject.Find still finds it. SetActive changes a component's whole object only when its state
 * differs.
 */
using UnityEngine;

//---オブジェクトの表示切り替えをまとめたもの---
public static class MyException {

    //表示してタップできるようにする(アクティブのままなのでGameObject.Findで探せます)
    public static void Enable(GameObject _obj)
    {
        if (_obj.renderer != null)
        {
            _obj.renderer.enabled = true;
        }
        if (_obj.collider != null)
        {
            _obj.collider.enabled = true;
        }
    }

    //見えなくしてタップできなくする(アクティブのままなのでGameObject.Findで探せます)
    public static void Disable(GameObject _obj)
    {
        if (_obj.renderer != null)
        {
            _obj.renderer.enabled = false;
        }
        if (_obj.collider != null)
        {
            _obj.collider.enabled = false;
        }
    }

    //コンポーネントのついているオブジェクトごとアクティブを切り替える
    public static void SetActive(Component _component, bool _active)
    {
        if (_component.gameObject.activeSelf != _active)
        {
            _component.gameObject.SetActive(_active);
        }
    }
}
