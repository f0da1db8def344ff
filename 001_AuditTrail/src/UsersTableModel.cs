/*
 * Shows a list of User objects as a seven-column read-only table, mapping each column index to a
 * header, a width and a value taken from the user in a given row. Call setUsers first: it stores
 * the list and creates a matching array of per-row flags. isActive and setActive read and write
 * those flags, separately from each user's own is_Active value. With no list set, the table has
 * zero rows.
 */
using System.Collections.Generic;
using System.Text;

namespace AuditTrail
{
    public class UsersTableModel
    {
        /// <summary>
        /// Column indices from 0 to 6, which match the count of 7 returned by getColumnCount and
        /// are shared by the header, value and width switches.
        /// </summary>
        public const int ACTIVE = 0;
        public const int NAME = 1;
        public const int LOGIN_ID = 2;
        public const int ROLE = 3;
        public const int EMAIL = 4;
        public const int DEPARTMENT = 5;
        public const int DESIGNATION = 6;
        #region UI Variables
        private List<User> users;
        /// <summary>
        /// Per-row flags kept in this model, indexed like users; they are not copied from the
        /// users.
        /// </summary>
        private bool[] active;
        #endregion



        public UsersTableModel()
	    {
          
        }

        public void setUsers(List < User > users)
        {
            this.users = users;
            // Each replacement of the list resets every flag to false. A null list leaves the
            // flags null, so isActive and setActive would then throw.
            this.active = users != null ? new bool[users.Count] : null;
        }

        public bool isCellEditable(int row, int col)
        {
            return false;
        }

        public int getColumnCount()
        {
            return 7;
        }

        public int getRowCount()
        {
            if (users != null)
            {
                return users.Count;
            }
          
            return 0;
        }

        public string getColumnName(int col)
        {
            switch (col)
            {
                case ACTIVE:
                    return "ACTIVE";
                case NAME:
                    return "NAME";
                case LOGIN_ID:
                    return "LOGIN ID";
                case ROLE:
                    return "ROLE";
                case EMAIL:
                    return "EMAIL";
                case DEPARTMENT:
                    return "DEPARTMENT";
                case DESIGNATION:
                    return "DESIGNATION";
                default:
                    return "";
            }
        }

        /// <summary>
        /// A row outside the list throws from the List indexer, while an unknown column returns
        /// null.
        /// </summary>
        public object getValueAt(int row, int col)
        {
            switch (col)
            {
                case ACTIVE:
                    return users[row].is_Active();

                case NAME:
                    return users[row].getUserName();
                    
                case LOGIN_ID:
                    return users[row].getLoginID();

                case ROLE:
                    List<string> roles = users[row].getRoles();
                    StringBuilder temp = new StringBuilder();
                    foreach (string s in roles)
	                {
                        temp.Append(s);
                        temp.Append(", ");
	                }
                    // The check skips users with no roles. Otherwise it deletes the comma of the
                    // last ", " separator, so ["A","B"] becomes "A, B ".
                    if (temp.Length >= 2)
                    {
                        temp.Remove(temp.Length-2, 1);
                    }
                    return temp.ToString();
                   
				case EMAIL:
                    return users[row].getEmail();

				case DEPARTMENT:
                    return users[row].getDept();

				case DESIGNATION:
                    return users[row].getDesignation();
            }
            return null;
        }

        public int getColumnWidth(int col)
        {
            switch (col)
            {
                // Only the ACTIVE column is narrower; every other index, known or not, gets 150.
                case ACTIVE:
                    return 100;
                case NAME:
                    return 150;
                case LOGIN_ID:
                    return 150;
                case ROLE:
                    return 150;
                case EMAIL:
                    return 150;
                case DEPARTMENT:
                    return 150;
                case DESIGNATION:
                    return 150;
            }
            return 150;
        }

        public User getUser(int row)
        {
            return users[row];
        }

        public bool isActive(int row)
        {
            return active[row];
        }

        public void setActive(int row, bool b)
        {
            active[row] = b;
        }

    }
}
