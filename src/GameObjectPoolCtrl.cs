using UnityEngine;

/// <summary>
/// One pool of PoolManager: a GameObject of the pool's name under the pool root, which holds it.
/// </summary>
public class GameObjectPoolCtrl
{
    private GameObject m_poolRoot;

    public GameObjectPoolCtrl(string name, Transform root)
    {
        m_poolRoot = new GameObject(name);
        m_poolRoot.transform.parent = root;
    }

    public void Destroy()
    {
        Object.Destroy(m_poolRoot);
        m_poolRoot = null;
    }
}
