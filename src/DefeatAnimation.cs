/*
 * Finds the Manager-tagged GameManager at start and forwards OnDeath calls to its Defaite method.
 */
using UnityEngine;

public class DefeatAnimation : MonoBehaviour
{
    private GameManager _gameManager;

    private void Start()
    {
        _gameManager = GameObject.FindGameObjectWithTag("Manager").GetComponent<GameManager>();
    }

    public void OnDeath()
    {
        _gameManager.Defaite();
    }
}
