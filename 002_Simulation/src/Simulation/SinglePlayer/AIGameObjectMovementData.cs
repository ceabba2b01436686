using UnityEngine;

namespace Simulation.SinglePlayer
{
    public class AIGameObjectMovementData
    {
        int          _playeId;
        string       _playerName;
        int          _teamId;
        AITargetInfo _targetInfo;
        Transform    _cameraPivotTransform;
        float        _horizontalRadius;
        Rigidbody    _rigidBody;
        GameObject   _gameObject;
        Vector3[]    _bounds;
        float        _historyClosestPlayerDistance;
        float        _deltaMovement;

        public AIGameObjectMovementData()
        {
        }

        public int playeId
        {
            get { return _playeId; }
        }

        public string playerName
        {
            get { return _playerName; }
        }

        public int teamId
        {
            get { return _teamId; }
        }

        public AITargetInfo targetInfo
        {
            get { return _targetInfo; }
        }

        public Transform cameraPivotTransform
        {
            get { return _cameraPivotTransform; }
        }

        public float horizontalRadius
        {
            get { return _horizontalRadius; }
        }

        public Rigidbody rigidBody
        {
            get { return _rigidBody; }
        }

        public Vector3 position
        {
            get { return _rigidBody.worldCenterOfMass; }
        }

        public void aqub(int playeId)
        {
            _playeId = playeId;
        }

        public void aquc(string playerName)
        {
            _playerName = playerName;
        }

        public void aqud(int teamId)
        {
            _teamId = teamId;
        }

        public void aque(AITargetInfo targetInfo)
        {
            _targetInfo = targetInfo;
        }

        public void aquf(Transform cameraPivotTransform)
        {
            _cameraPivotTransform = cameraPivotTransform;
        }

        public void aqug(float horizontalRadius)
        {
            _horizontalRadius = horizontalRadius;
        }

        public void aquh(Rigidbody rigidBody)
        {
            _rigidBody = rigidBody;
        }

        public void aqui(GameObject gameObject)
        {
            _gameObject = gameObject;
        }

        public void aquj(Vector3[] bounds)
        {
            _bounds = bounds;
        }

        public void aquk(float historyClosestPlayerDistance)
        {
            _historyClosestPlayerDistance = historyClosestPlayerDistance;
        }

        public void aqul(float deltaMovement)
        {
            _deltaMovement = deltaMovement;
        }
    }
}
