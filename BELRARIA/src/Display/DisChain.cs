/*
 * Keeps a history of display ranges (DisLg), capped at 20 entries, with the cursor No marking the
 * one in use, so views can be stepped back and forward. Append discards any entries after the
 * cursor and then adds the new range. Replace edits the current entry in place, and Current
 * returns it.
 */
using System;
using Classes=System.Diagnostics;
using HardCtrl;
namespace BELRARIA.Display
	{
	public class DisChain
		{
		//成员
		private DisLg[] disLgs=new DisLg[1];
		private const int MaxDisLgNum=20;
        //以下放一些可以随便控制的数据域
        public string xFrom;
        public string xTo;
        public string yFrom;
        public string yTo;
		public int No=0;
		public DisChain()
			{
			disLgs[0]=new DisLg();
            xFrom = disLgs[0].xFrom.ToString();
            xTo = disLgs[0].xTo.ToString();
            yFrom = disLgs[0].yFrom.ToString();
            yTo = disLgs[0].yTo.ToString();
            }
		/// <summary>弹目数量</summary>
		public int Num
			{
			get {return disLgs.Length;}
			}
		/// <summary>存在上一个弹目</summary>
		public bool HasPrev
			{
			get {return No>0;}
			}
		/// <summary>存在下一个弹目</summary>
		public bool HasNext
			{
			get {return No>=0 && No<Num-1;}
			}
		public bool Append(DisLg disLg)
            {
            return Append(disLg,false);
            }//重定义操作
		/// <summary>
		/// Unless must is set, a range equal to the current one is refused. Any entries past No are
		/// cut off first, as in an undo history.
		/// </summary>
		public bool Append(DisLg disLg,bool must)
			{
			if (disLg==null) return false;
            //对disLg本身的Check();
			disLg.Check();
			//检查
			if (!must && No>=0 && disLgs[No].Equals(disLg,true)) return false;//防止重复输入
			//记录-保存数据清理
			if (No>=0) Array.Resize(ref disLgs,No+1);
			//结构改变
			if (Num>=MaxDisLgNum)
				{
				// At the cap the oldest entry is shifted out and No stays on the last slot. For
				// example, with 20 entries and No=19, entry 0 is dropped and the new range lands
				// at 19.
				for (int i=0; i!=Num-1; i++) disLgs[i]=disLgs[i+1];
				}
			else
				{
				No=Num;
				Array.Resize(ref disLgs,Num+1);
				}
			//保存数据
			disLgs[No]=disLg;
			return true;
			}
		/// <summary>Replace方法</summary>
        public void Replace(DisLg disLg,bool check)
            {
            if (disLg==null) return;
			if (check) disLg.Check();
			// Throws when there is no current entry to overwrite.
			if (Num==0 || No<0) throw new Exception("不可能！");
			disLgs[No].LoadFrom(disLg);
            }
		public DisLg Current
			{
			get
				{
				if (No==-1) return null;
				return disLgs[No];
				}
			}
		}
	}
