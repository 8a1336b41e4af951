/*
 * Owns three GameObject pool controllers, for models, effects and UI, built under a scene object
 * named PoolManager. Init creates them, and Release destroys them.
 */
using UnityEngine;

public class PoolManager : Singleton<PoolManager>
{

    public const int GameObjectPoolSize = 10;
    private Transform m_root;

    public GameObjectPoolCtrl ModelControler;
    public GameObjectPoolCtrl EffectControler;
    public GameObjectPoolCtrl UIControler;

    public void Init()
    {
       GameObject root = GameObject.Find("PoolManager");
        // Without that object, Init logs an error and leaves every controller unset.
        if (root == null)
        {
            Debug.LogError("没有找到对象池GameObject");
            return;
        }

        m_root = root.transform;

        // Only missing controllers are built, so a second Init keeps the existing ones.
        if (ModelControler == null)
        {
            ModelControler = new GameObjectPoolCtrl("Model", m_root);
        }

        if (EffectControler == null)
        {
            EffectControler = new GameObjectPoolCtrl("Effect", m_root);
        }

        if (UIControler == null)
        {
            UIControler = new GameObjectPoolCtrl("UI", m_root);
        }
    }



    public void Release()
    {
        if (ModelControler != null)
        {
            ModelControler.Destroy();
            // Nulled after Destroy so that a later Init builds a fresh controller.
            ModelControler = null;
        }

        if (EffectControler != null)
        {
            EffectControler.Destroy();
            EffectControler = null;
        }

        if (UIControler != null)
        {
            UIControler.Destroy();
            UIControler = null;
        }

    }
}
