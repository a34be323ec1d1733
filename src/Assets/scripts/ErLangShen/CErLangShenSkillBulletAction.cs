/*
 * Moves a skill bullet along a list of scene path points, one straight segment at a time, and
 * destroys it at the end of the path. The constructor copies the speed from the bullet data,
 * places the object on the first point facing the second, and registers itself as the base bullet
 * interface. Each Update then calls GotoPath, which steps forward until a segment's length is
 * covered, snaps to the next point and re-aims. An enemy that touches the bullet becomes its
 * target and triggers CheckBuff.
 */
namespace Calratec
{
    using System.Collections.Generic;
    using UnityEngine;

    public class CErLangShenSkillBulletAction : CBulletAction, BulletRuleInterface
    {
        public float Speed_;
        public float EnemySpeed;
        public List<CScenePath> Path_;
        public List<int> TransPointList_;
        public int iCurPathPoint_;

        /// <summary>
        /// Needs at least two path points, since Path_[1] is read whenever Path_[0] is set.
        /// </summary>
        public CErLangShenSkillBulletAction(string name, CBulletData data, Vector3 pos, Quaternion rotate, GameObject target, List<CScenePath> path, List<int> PointList_) : base(name, data, pos, rotate, target)
        {
            base.BulletInterface_ = this;
            
            this.Path_ = path;
            this.TransPointList_ = PointList_;
            if (base.Data_ != null)
            {
                this.Speed_ = base.Data_.Speed_;
            }
            if (this.Path_[0] != null)
            {
                if (this.Path_[0].bIsHorizontal_)
                {
                    this.EnemySpeed = (Time.deltaTime * this.Speed_) * CGlobleConfig.BASE_PARAM;
                }
                else
                {
                    this.EnemySpeed = Time.deltaTime * this.Speed_;
                }
                base.Obj.transform.position = this.Path_[0].pos;
                this.iCurPathPoint_ = 0;
                base.Obj.transform.LookAt(this.Path_[1].pos);
            }
        }

        public void BulletUpdate()
        {
        }

        public override void Update()
        {
            this.GotoPath();
        }

        public void OnBoxColliderHandleEvent(GameObject col)
        {
            if (col.tag == "Enemy")
            {
                base.Target_ = col;
                this.CheckBuff();
            }
        }

        public void GotoPath()
        {
            if (this.iCurPathPoint_ < this.Path_.Count)
            {
                float num = Vector3.Distance(base.Obj.transform.position, this.Path_[this.iCurPathPoint_].pos);
                if (this.iCurPathPoint_ < (this.Path_.Count - 1))
                {
                    // Arrival test: once the distance from the current point reaches the segment
                    // length, the bullet has reached or passed the next point. Example: on segment
                    // 2 to 3 of length 5, at 5.1 from point 2 the index becomes 3; if 3 is a jump
                    // point it becomes 4, and the bullet snaps straight to point 4.
                    if (num >= Vector3.Distance(this.Path_[this.iCurPathPoint_].pos, this.Path_[this.iCurPathPoint_ + 1].pos))
                    {
                        this.iCurPathPoint_++;
                        if (this.IsTrueJumpPoint(this.iCurPathPoint_))
                        {
                            this.iCurPathPoint_++;
                        }
                        base.Obj.transform.position = this.Path_[this.iCurPathPoint_].pos;
                        if (this.iCurPathPoint_ < (this.Path_.Count - 1))
                        {
                            base.Obj.transform.LookAt(this.Path_[this.iCurPathPoint_ + 1].pos);
                        }
                        else
                        {
                            this.OnPathOver();
                        }
                    }
                    else if (this.Path_[this.iCurPathPoint_ + 1].bIsHorizontal_)
                    {
                        this.EnemySpeed = (Time.deltaTime * this.Speed_) * CGlobleConfig.BASE_PARAM;
                        base.Obj.transform.Translate((Vector3) (Vector3.forward * this.EnemySpeed));
                    }
                    else
                    {
                        this.EnemySpeed = Time.deltaTime * this.Speed_;
                        base.Obj.transform.Translate((Vector3) (Vector3.forward * this.EnemySpeed));
                    }
                }
                else
                {
                    this.OnPathOver();
                }
            }
            else
            {
                this.OnPathOver();
            }
        }

        /// <summary>
        /// TransPointList_ is read as pairs, and only entries at odd positions count. Example: the
        /// list [3, 7] gives true for 7 (position 1) and false for 3 (position 0).
        /// </summary>
        public bool IsTrueJumpPoint(int value)
        {
            for (int i = 0; i < this.TransPointList_.Count; i++)
            {
                if ((value == this.TransPointList_[i]) && ((i % 2) == 1))
                {
                    return true;
                }
            }
            return false;
        }

        public void OnPathOver()
        {
            this.Destroy();
        }
    }
}
