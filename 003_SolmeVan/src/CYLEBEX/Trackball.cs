using System;

namespace CYLEBEX
{
    /// <summary>
    /// Mouse-driven camera state. Rotation R, translation T, scale S and orientation O are kept
    /// apart and combined into TX by update(). Tr, Rr and _distance_ref hold the reference state
    /// that reset() falls back to.
    /// </summary>
    public class Trackball
    {
        /// <summary>
        /// ORIENTATION OF THE TRACKBALL
        /// </summary>
        public enum Orientation
        {
            Y_UP,
            Z_UP
        }
        /// <summary>
        /// TRANSFORMATION ORDER OF THE TRACKBALL
        /// </summary>
        public enum TransformOrder
        {
            RotateTranslate,
            TranslateRotate
        }
        /// <summary>
        /// ROTATIONAL MOTION OF THE TRACKBALL
        /// </summary>
        public enum RotationalMode
        {
            FixedAxis,
            Spherical
        }
        /// <summary>
        /// PERFORMER-LIKE OR INVENTOR-LIKE TRACKBALL CONTROLS
        /// </summary>
        public enum OperationalMode
        {
            DefaultOperationalMode,
            InventorLike,
            PerformerLike
        }
        /// <summary>
        /// TYPE OF UPDATES TO TRACKBALL
        /// </summary>
        public enum UpdateMode
        {
            UpdateNone,
            UpdateRotation,
            UpdatePan,
            UpdateDistance
        }
        /// <summary>
        /// TYPES OF MOTION TO COMBINE WITH TRACKBALL
        /// </summary>
        public enum ThrowMode
        {
            /// <summary>
            /// Values are bit flags: 1 is rotation, 2 is pan and 4 is distance. The named
            /// combinations are their ORs, so input() tests single bits with &amp;.
            /// </summary>
            ThrowNone = 0,
            ThrowRotation = 1,
            ThrowPan = 2,
            ThrowPanRotation = 3,
            ThrowDistance = 4,
            ThrowRotationDistance = 5,
            ThrowPanDistance = 6,
            ThrowRotationPanDistance = 7
        }

        double _distance;// distance from objects
        double _min_distance;// minimum distance from objects when manually	updated
        bool _min_distance_is_set;

        double _lastx;
        double _lasty;
        /// <summary>
        /// Previous minus current mouse position, so a positive value means the cursor moved toward
        /// lower coordinates.
        /// </summary>
        double _dx;
        double _dy;
        double _distance_ref;

        Orientation _orientation;
        /// <summary>
        /// Current button state. It is used directly as an index into _buttonMap, so it must stay
        /// in 0..7 whenever it maps a mode.
        /// </summary>
        uint _mbutton;
        bool _auto_scale;
        bool _minimum_scale_is_set;
        double _minimum_scale;
        double _scale;
        double _rscale;
        double _pan_fov;
        UpdateMode _update_mode;
        ThrowMode _throw_mode;
        double _throwThreshold;
        TransformOrder _transform_order;
        RotationalMode _rotational_mode;
        OperationalMode _operational_mode;
        bool _distance_has_changed;
        bool _rotation;
        bool _panning;
        bool _distancing;
        bool _computeOrientation;

        Matrix S = new Matrix();// scale matrix
        Matrix O = new Matrix();// orientation matrix
        Matrix R = new Matrix();// rotation matrix
        Matrix Rr = new Matrix();// reference rotation matrix
        Matrix T = new Matrix();// translation matrix
        Matrix Tr = new Matrix();// reference translation matrix
        Matrix TX = new Matrix();// transform matrix

        /// <summary>
        /// Indexed by button state bitmask. In the default layout state 1 rotates, 2 pans and 4
        /// changes distance. Combined states get their own entries.
        /// </summary>
        UpdateMode[] _buttonMap = new UpdateMode[8];

        void updateScale() 
        {
            // Pan scale is half the field of view times the distance, floored at 1. With the
            // default 45° (0.785 rad) and distance 10 it is 0.3927 × 10 = 3.93. At distance 2 it
            // would be 0.785 and becomes 1. This writes _scale directly, so the setMinimumScale
            // floor does not apply here.
            _scale = _pan_fov * 0.5 * Math.Abs(_distance); 
            if (_scale < 1)
            {
                _scale = 1;
            }
        }
        public Trackball()
        {
            // The matrices must be identity before setOperationalMode, which overwrites O through
            // setOrientation.
            R.makeIdentity();
            O.makeIdentity();
            T.makeIdentity();
            S.makeIdentity();
            Tr.makeIdentity();
            Rr.makeIdentity();
            _scale = 1;
            _minimum_scale_is_set = false;
            _rscale = 1;
            _distance_ref = 0;
            _distance_has_changed = true;
            _min_distance_is_set = false;
            _computeOrientation = true;

            _rotation = true;
            _panning = true;
            _distancing = true;

            _throwThreshold = 0;

            // Set before reset(), which calls updateScale when the operational mode turns
            // auto-scale on.
            _pan_fov = deg2rad(45);

            setOperationalMode(OperationalMode.DefaultOperationalMode);

            // Last step. It copies the identity references into T and R, sets distance 0 from
            // _distance_ref and builds TX for the first time.
            reset();
        }

        public static double deg2rad(float deg)
        {
            return deg * (Math.PI / 180);
        }

        ////////////////////////////////////////////////////////////////////////
        //void mapButtonState(uint state, UpdateMode mode)
        //
        //		PURPOSE : Map a mouse button state to a trackball update mode.
        //
        ///////////////////////////////////////////////////////////////////////
        public void mapButtonState(uint state, UpdateMode mode)
        {
            // The state must be in 0..7 to fit the 8-entry table.
            _buttonMap[(int)state] = mode;
        }
        public UpdateMode getMappedButtonState(uint state)
        {
            // Out-of-range states read as no operation instead of indexing the table.
            if ((state >= 0) && (state < 8)) return _buttonMap[(int)state];
            return UpdateMode.UpdateNone;
        }
        ////////////////////////////////////////////////////////////////////////
        //void setOrientation(Orientation omode)
        //
        //		PURPOSE : Change the up vector of the trackball, either Y or Z.
        //
        ///////////////////////////////////////////////////////////////////////
        public void setOrientation(Orientation mode)
        {
            _orientation = mode;
            // Only O changes here. TX picks up the new orientation at the next update().
            switch (_orientation)
            {
                case Orientation.Y_UP:
                    {
                        O.makeIdentity();
                        break;
                    }

                case Orientation.Z_UP:
                    {
                        // A quarter turn about X is folded into O so that a Z-up scene appears
                        // upright.
                        O.makeRotate(Math.PI / 2, 1, 0, 0);
                        break;
                    }
            }
        }
        ////////////////////////////////////////////////////////////////////////
        //Orientation getOrientation()
        //
        //		PURPOSE : Return the up vector of the trackball.
        //
        ///////////////////////////////////////////////////////////////////////
        public Orientation getOrientation()
        {
            return _orientation;
        }

        ////////////////////////////////////////////////////////////////////////
        //void setComputeOrientation(bool flag)
        //
        //		PURPOSE : Set compute the orientation flag.
        //
        ///////////////////////////////////////////////////////////////////////
        public void setComputeOrientation(bool flag)
        {
            _computeOrientation = flag;
        }
        ////////////////////////////////////////////////////////////////////////
        //bool getComputeOrientation()
        //
        //		PURPOSE : Return true if the up vector is to be computed by tball.
        //
        ///////////////////////////////////////////////////////////////////////
        public bool getComputeOrientation()
        {
            return _computeOrientation;
        }

        ////////////////////////////////////////////////////////////////////////
        //void setTransformOrder(TransformOrder mode)
        //
        //		PURPOSE : Set the transformation order. This determines the motion
        //		of the object. Allowed values are the two mode enumerations.
        //
        ///////////////////////////////////////////////////////////////////////
        public void setTransformOrder(TransformOrder mode)
        {

            _transform_order = mode;

        }
        ////////////////////////////////////////////////////////////////////////
        //TransformOrder getTransformOrder()
        //
        //		PURPOSE : Returns the transformation order.
        //
        ///////////////////////////////////////////////////////////////////////
        public TransformOrder getTransformOrder()
        {
            return _transform_order;
        }
        ////////////////////////////////////////////////////////////////////////
        //void setRotationalMode(RotationalMode mode)
        //
        //		PURPOSE : Set the rotation mode. This determines how the rotation
        //		direction will change as the user rotates the object. Allowed values
        //		are the two mode enumerations.
        //
        ///////////////////////////////////////////////////////////////////////
        public void setRotationalMode(RotationalMode mode)
        {

            _rotational_mode = mode;

        }
        ////////////////////////////////////////////////////////////////////////
        //RotationalMode getRotationalMode()
        //
        //		PURPOSE : Returns the rotation mode.
        //
        ///////////////////////////////////////////////////////////////////////
        public RotationalMode getRotationalMode()
        {
            return _rotational_mode;
        }
        ////////////////////////////////////////////////////////////////////////
        //void setThrowMode(ThrowMode throw_mode)
        //
        //		PURPOSE : Set the ongoing motion mode that should be used. Updates to
        //		the model matrix after a mouse release occur if thrown mode is active.
        //
        ///////////////////////////////////////////////////////////////////////
        public void setThrowMode(ThrowMode throw_mode)
        {

            _throw_mode = throw_mode;

        }
        ////////////////////////////////////////////////////////////////////////
        //ThrowMode getThrowMode()
        //
        //		PURPOSE : Returns the throw mode.
        //
        ///////////////////////////////////////////////////////////////////////
        public ThrowMode getThrowMode()
        {
            return _throw_mode;
        }

        public void addThrowMode(ThrowMode throw_mode)
        {
            // Bitwise OR of the flags. Example: ThrowRotation (1) added to ThrowDistance (4) gives
            // 5, ThrowRotationDistance.
            uint this_throw_mode = (uint)(int)_throw_mode;
            uint new_throw_mode = (uint)(int)throw_mode;
            uint combined_throw_mode = this_throw_mode | new_throw_mode;
            _throw_mode = (ThrowMode)((int)combined_throw_mode);
        }
        public void removeThrowMode(ThrowMode throw_mode)
        {
            // Clears the given bits. Example: removing ThrowPan (2) from ThrowRotationPanDistance
            // (7) leaves 5, ThrowRotationDistance.
            uint this_throw_mode = (uint)(int)_throw_mode;
            uint new_throw_mode = (uint)(int)throw_mode;
            uint combined_throw_mode = this_throw_mode & ~new_throw_mode;
            _throw_mode = (ThrowMode)((int)combined_throw_mode);
        }

        ////////////////////////////////////////////////////////////////////////
        //void setThrowThreshold(float threshold)
        //
        //		PURPOSE : Sets the throw threshold.
        //
        ///////////////////////////////////////////////////////////////////////
        public void setThrowThreshold(float threshold)
        {
            // input() clears the update mode when both |dx| and |dy| fall below this value. At the
            // default 0 that test can never pass.
            _throwThreshold = threshold;
        }
        ////////////////////////////////////////////////////////////////////////
        //void setOperationalMode(OperationalMode mode)
        //
        //		PURPOSE : Sets the operational mode. Different modes assume different
        //		mappings of the mouse buttons to trackball operations. The choices
        //		are: PerformerLike, InventorLike
        //
        ///////////////////////////////////////////////////////////////////////
        public void setOperationalMode(OperationalMode mode)
        {

            _operational_mode = mode;

            // Each mode rewrites all eight button entries plus orientation, rotational mode,
            // transform order, throw mode and auto-scale, overriding any of them set earlier. TX
            // is not rebuilt here.
            switch (mode)
            {

                case OperationalMode.DefaultOperationalMode:
                    {

                        _buttonMap[0] = UpdateMode.UpdateNone;
                        _buttonMap[1] = UpdateMode.UpdateRotation;
                        _buttonMap[2] = UpdateMode.UpdatePan;
                        _buttonMap[3] = UpdateMode.UpdateNone;
                        _buttonMap[4] = UpdateMode.UpdateDistance;
                        _buttonMap[5] = UpdateMode.UpdateNone;
                        _buttonMap[6] = UpdateMode.UpdateNone;
                        _buttonMap[7] = UpdateMode.UpdateNone;


                        setOrientation(Orientation.Z_UP);
                        setRotationalMode(RotationalMode.Spherical);
                        setTransformOrder(TransformOrder.TranslateRotate);
                        setThrowMode(ThrowMode.ThrowRotationPanDistance);
                        setAutoScale(true);

                        break;
                    }

                case OperationalMode.InventorLike:
                    {

                        // States 5, 6 and 7 repeat 1, 2 and 3, so holding the button with bit
                        // value 4 as well does not change the operation.
                        _buttonMap[0] = UpdateMode.UpdateNone;
                        _buttonMap[1] = UpdateMode.UpdateRotation;
                        _buttonMap[2] = UpdateMode.UpdatePan;
                        _buttonMap[3] = UpdateMode.UpdateDistance;
                        _buttonMap[4] = UpdateMode.UpdateNone;
                        _buttonMap[5] = UpdateMode.UpdateRotation;
                        _buttonMap[6] = UpdateMode.UpdatePan;
                        _buttonMap[7] = UpdateMode.UpdateDistance;


                        setOrientation(Orientation.Y_UP);
                        setRotationalMode(RotationalMode.Spherical);
                        setTransformOrder(TransformOrder.TranslateRotate);
                        setThrowMode(ThrowMode.ThrowRotation);
                        setAutoScale(true);

                        break;
                    }

                case OperationalMode.PerformerLike:
                    {

                        // This layout swaps the first two buttons: state 1 pans and state 2
                        // rotates.
                        _buttonMap[0] = UpdateMode.UpdateNone;
                        _buttonMap[1] = UpdateMode.UpdatePan;
                        _buttonMap[2] = UpdateMode.UpdateRotation;
                        _buttonMap[3] = UpdateMode.UpdateNone;
                        _buttonMap[4] = UpdateMode.UpdateDistance;
                        _buttonMap[5] = UpdateMode.UpdateDistance;
                        _buttonMap[6] = UpdateMode.UpdateNone;
                        _buttonMap[7] = UpdateMode.UpdateNone;


                        setOrientation(Orientation.Z_UP);
                        setRotationalMode(RotationalMode.FixedAxis);
                        setTransformOrder(TransformOrder.RotateTranslate);
                        setThrowMode(ThrowMode.ThrowRotationPanDistance);
                        // With auto-scale off, distance changes no longer call updateScale, so the
                        // pan step stays at whatever _scale holds.
                        setAutoScale(false);

                        break;
                    }
            }
        }
        ////////////////////////////////////////////////////////////////////////
        //OperationalMode getOperationalMode()
        //
        //		PURPOSE : Returns the current operational mode.
        //
        ///////////////////////////////////////////////////////////////////////
        public OperationalMode getOperationalMode()
        {
            return _operational_mode;
        }
        ////////////////////////////////////////////////////////////////////////
        //void setAutoScale(bool flag)
        //
        //		PURPOSE : Sets the auto scale flag. If this is true, then the pan
        //		scale factor is made to be relative to the viewing frustrum. Then, panning
        //		will move objects an equal amount on the display, independent of their
        //		distance. This parameter is usually set by the operational mode command.
        //
        ///////////////////////////////////////////////////////////////////////
        public void setAutoScale(bool flag)
        {

            _auto_scale = flag;

        }
        ////////////////////////////////////////////////////////////////////////
        //bool getAutoScale()
        //
        //		PURPOSE : Gets the auto-scale flag.
        //
        ///////////////////////////////////////////////////////////////////////
        public bool getAutoScale()
        {
            return _auto_scale;
        }
        ////////////////////////////////////////////////////////////////////////
        //void setScale(double scale)
        //
        //		PURPOSE : Sets the pan scale factor.
        //
        ///////////////////////////////////////////////////////////////////////
        public void setScale(double scale)
        {
            // Below the minimum the new value is ignored, not clamped, so the previous scale
            // stays.
            if (_minimum_scale_is_set == false)
            {
                _scale = scale;
            }
            else
            {
                if (scale >= _minimum_scale)
                    _scale = scale;
            }
        }
        ////////////////////////////////////////////////////////////////////////
        //double getScale()
        //
        //		PURPOSE : Returns the pan scale factor.
        //
        ///////////////////////////////////////////////////////////////////////
        public double getScale()
        {
            return _scale;
        }

        public void setMinimumScale(double minScale)
        {
            // This only gates later setScale calls. The current _scale is left as it is.
            _minimum_scale_is_set = true;
            _minimum_scale = minScale;
        }

        public double getMinimumScale()
        {
            return _minimum_scale;
        }

        ////////////////////////////////////////////////////////////////////////
        //void setRotScale(double scale)
        //
        //		PURPOSE : Sets the rotation scale factor.
        //
        ///////////////////////////////////////////////////////////////////////
        public void setRotScale(double scale)
        {

            _rscale = scale;

        }
        ////////////////////////////////////////////////////////////////////////
        //double getRotScale()
        //
        //		PURPOSE : Returns the rotation scale factor.
        //
        ///////////////////////////////////////////////////////////////////////
        public double getRotScale()
        {
            return _rscale;
        }
        ////////////////////////////////////////////////////////////////////////
        //void setPanFOV(double panFov)
        //
        //		PURPOSE : Sets the horizontal field of view of the picture window.
        //		This is used to scale the pan scale factor. The total field of view
        //		(measured from left to right across the window) should be used.
        //
        ///////////////////////////////////////////////////////////////////////
        public void setPanFOV(double panFov)
        {

            // Takes effect at the next updateScale, which happens on a distance change or reset
            // while auto-scale is on.
            _pan_fov = panFov;

        }
        ////////////////////////////////////////////////////////////////////////
        //double getPanFOV()
        //
        //		PURPOSE : Returns the horizontal field of view of the picture window
        //		in (radians).
        //
        ///////////////////////////////////////////////////////////////////////
        public double getPanFOV()
        {
            return _pan_fov;
        }
        ////////////////////////////////////////////////////////////////////////
        //void setReference()
        //
        //		PURPOSE : Takes the current state of the retained matrix and remembers
        //		it as a reference. Then reinitializes the retained matrix.
        //
        ///////////////////////////////////////////////////////////////////////
        public void setReference()
        {

            // The reference is taken from the current state. The later reset() copies it straight
            // back into T, R and _distance, so the view does not jump and only the drag state is
            // cleared.
            Tr.setvals(T.ptr());
            Rr.setvals(R.ptr());
            // Must be captured before reset(), which overwrites _distance with _distance_ref.
            _distance_ref = _distance;
            T.makeIdentity();
            R.makeIdentity();

            reset();

        }

        public void setMinimumDistance(float dist)
        {
            // Enforced only by mouse distance drags in input(). setDistance and addDistance accept
            // any value.
            _min_distance = dist;
            _min_distance_is_set = true;
        }

        ////////////////////////////////////////////////////////////////////////
        //void setDistance(double dist)
        //
        //		PURPOSE : Sets the distance from the center of the model view (where
        //		the user is looking) to the user.
        //
        ///////////////////////////////////////////////////////////////////////
        public void setDistance(double dist)
        {

            _distance = dist;
            // Sets the change flag and refreshes auto-scale before rebuilding TX, so pan speed
            // follows the new distance.
            _distance_has_changed = true;
            if (_auto_scale)
                updateScale();
            update();

        }

        ////////////////////////////////////////////////////////////////////////
        //void addDistance(double dist)
        //
        //		PURPOSE : Adds to the current distance from the center of the model.
        //
        ///////////////////////////////////////////////////////////////////////
        public void addDistance(double dist)
        {

            double new_distance = _distance + dist;
            setDistance(new_distance);

        }

        ////////////////////////////////////////////////////////////////////////
        //void resetDistance()
        //
        //		PURPOSE : Sets the distance back to its reference value.
        //
        ///////////////////////////////////////////////////////////////////////
        public void resetDistance()
        {
            setDistance(_distance_ref);
        }


        ////////////////////////////////////////////////////////////////////////
        //double getDistance()
        //
        //		PURPOSE : Returns the distance from the center of the model to the
        //		camera.
        //
        ///////////////////////////////////////////////////////////////////////
        public double getDistance()
        {
            return _distance;
        }
        ////////////////////////////////////////////////////////////////////////
        //bool distanceHasChanged()
        //
        //		PURPOSE : Return true if the distance has been changed.
        //		This indicates that the distance between the camera and the model
        //		view has been changed, so a camera update should be done.
        //
        ///////////////////////////////////////////////////////////////////////
        public bool distanceHasChanged()
        {

            // input() clears this at every call, so it reports a change since the last mouse event
            // or the last direct distance set.
            return _distance_has_changed;

        }
        ////////////////////////////////////////////////////////////////////////
        //void setTranslation(Matrix tmat)
        //
        //		PURPOSE : Sets the translation matrix.
        //
        ///////////////////////////////////////////////////////////////////////
        public void setTranslation(Matrix tmat)
        {

            // The T, R and S setters do not call update(), so TX keeps the old composition until
            // the next update().
            T.setvals(tmat.ptr());

        }
        ////////////////////////////////////////////////////////////////////////
        //Matrix getTranslation()
        //
        //		PURPOSE : Returns the translation matrix.
        //
        ///////////////////////////////////////////////////////////////////////
        public Matrix getTranslation()
        {
            return T;
        }

        public Vec3 getPosition()
        {
            // Translation is kept in row 3 of the matrices, the same row that pan and setMatrix
            // write.
            return new Vec3(TX._mat[3, 0], TX._mat[3, 1], TX._mat[3, 2]);
        }

        ////////////////////////////////////////////////////////////////////////
        //void setRotation(Matrix rmat)
        //
        //		PURPOSE : Sets the rotation matrix.
        //
        ///////////////////////////////////////////////////////////////////////
        public void setRotation(Matrix rmat)
        {

            R.setvals(rmat.ptr());

        }
        ////////////////////////////////////////////////////////////////////////
        //Matrix getRotation()
        //
        //		PURPOSE : Returns the rotation matrix.
        //
        ///////////////////////////////////////////////////////////////////////
        public Matrix getRotation()
        {
            return R;
        }
        ////////////////////////////////////////////////////////////////////////
        //void setScaleMatrix(Matrix smat)
        //
        //		PURPOSE : Sets the scale matrix.
        //
        ///////////////////////////////////////////////////////////////////////
        public void setScaleMatrix(Matrix smat)
        {
            S.setvals(smat.ptr());
        }
        ////////////////////////////////////////////////////////////////////////
        //Matrix getScaleMatrix()
        //
        //		PURPOSE : Returns the scale matrix.
        //
        ///////////////////////////////////////////////////////////////////////
        public Matrix getScaleMatrix()
        {
            return S;
        }
        ////////////////////////////////////////////////////////////////////////
        //void setMatrix(Matrix mat)
        //
        //		PURPOSE : Sets the transformation matrix to the specified matrix.
        //		It folds the object orientation into the rotation matrix, recomputes
        //		the translation matrix, and resets the accumulated transformation.
        //
        ///////////////////////////////////////////////////////////////////////
        public void setMatrix(Matrix mat)
        {

            // D is the opposite of the distance offset that update() applies, so the distance is
            // taken back out of the incoming matrix before it is split.
            Matrix D = new Matrix();
            if (_orientation == Orientation.Y_UP)
            {
                D.makeTranslate(0.0, 0.0, _distance);
            }
            else if (_orientation == Orientation.Z_UP)
            {
                D.makeTranslate(0.0, -_distance, 0.0);
            }

            if (_computeOrientation)
            {
                // Folding out O keeps R free of the up-axis turn, which update() adds back.
                Matrix Oi = new Matrix();
                Oi.invert(O);
                R.mult(mat, Oi);
                R.postMult(D);
            }
            else
                R.mult(mat, D);

            // The translation part of the combined matrix moves into T. For TranslateRotate it is
            // read from the inverse of R, because T is applied before the rotation in that order.
            T.makeIdentity();
            if (_transform_order == TransformOrder.TranslateRotate)
            {
                Matrix Ri = new Matrix();
                Ri.invert(R);
                T._mat[3, 0] = -1 * Ri.getval(3, 0);
                T._mat[3, 1] = -1 * Ri.getval(3, 1);
                T._mat[3, 2] = -1 * Ri.getval(3, 2);
            }
            else if (_transform_order == TransformOrder.RotateTranslate)
            {
                T._mat[3, 0] = R.getval(3, 0);
                T._mat[3, 1] = R.getval(3, 1);
                T._mat[3, 2] = R.getval(3, 2);
            }

            // Leaves R a pure rotation. setMatrix does not call update().
            R._mat[3, 0] = 0.0;
            R._mat[3, 1] = 0.0;
            R._mat[3, 2] = 0.0;

        }
        ////////////////////////////////////////////////////////////////////////
        //void translate(float x, float y, float z)
        //
        //		PURPOSE : Perform an additional translation operation after all
        //		previous transformations have been done.
        //
        ///////////////////////////////////////////////////////////////////////
        public void translate(float x, float y, float z)
        {

            T.postMult(Matrix.translate(x, y, z));
            update();
        }
        ////////////////////////////////////////////////////////////////////////
        //void rotate(float rad, float x, float y, float z)
        //
        //		PURPOSE : Perform an additional rotation operation after all 
        //		previous transformations have been done.
        //
        ///////////////////////////////////////////////////////////////////////
        public void rotate(float rad, float x, float y, float z)
        {
            if (_orientation == Orientation.Y_UP)
            {
                R.postMult(Matrix.rotate(rad, x, y, z));
            }
            else if (_orientation == Orientation.Z_UP)
            {
                // In Z_UP the axis's y and z are swapped, so an axis given as (0, 0, 1) turns
                // around the up axis (0, 1, 0) of the internal frame.
                R.postMult(Matrix.rotate(rad, x, z, y));
            }
            update();

        }
        ////////////////////////////////////////////////////////////////////////
        //void scale(float sx, float sy, float sz)
        //
        //		PURPOSE : Perform an additional scale operation after all 
        //		previous transformations have been done.
        //
        ///////////////////////////////////////////////////////////////////////
        public void scale(float sx, float sy, float sz)
        {
            S.postMult(Matrix.scale(sx, sy, sz));
            update();
        }
        ////////////////////////////////////////////////////////////////////////
        //void pan(float left, float up)
        //
        //		PURPOSE : Perform an additional pan operation after all previous 
        //		transformations have been done.
        //
        ///////////////////////////////////////////////////////////////////////
        public void pan(float left, float up)
        {

            // Same steps as the pan branch of input(). Unlike input(), this ignores the panning
            // enable flag.
            Vec3 v = new Vec3(left * _scale, up * _scale, 0.0);

            // The screen vector is turned by the same quarter turn as O, so for Z-up scenes it
            // stays aligned with the screen.
            if (_orientation == Orientation.Z_UP)
            {
                Matrix org = new Matrix();
                org.makeRotate(Math.PI / 2, 1, 0, 0);
                v = org.preMult(v);
            }

            // In this order T is applied before R, so the vector is taken back through the inverse
            // rotation to move along the screen.
            if (_transform_order == TransformOrder.TranslateRotate)
            {
                Matrix Ri = new Matrix();
                Ri.invert(R);
                v = Ri.preMult(v);

            }

            // Subtracted, and divided by the S diagonal so the on-screen pan amount does not
            // depend on the model scale.
            double vt = T.getval(3, 0);
            vt -= v.x() / S.getval(0, 0);
            T._mat[3, 0] = vt;

            vt = T.getval(3, 1);
            vt -= v.y() / S.getval(1, 1);
            T._mat[3, 1] = vt;

            vt = T.getval(3, 2);
            vt -= v.z() / S.getval(2, 2);
            T._mat[3, 2] = vt;

            update();
        }
        ////////////////////////////////////////////////////////////////////////
        //void input(float mx, float my, uint mbutton)
        //
        //		PURPOSE : Called when a new input point comes in from the mouse-tracking
        //		device. Pass the new cursor position and the new button state.
        //
        ///////////////////////////////////////////////////////////////////////
        public void input(float mx, float my, uint mbutton)
        {

            // Cleared on each event. Only the distance branch below sets it again.
            _distance_has_changed = false;

            // A button change restarts tracking at the current point. The first delta of a new
            // drag is then zero instead of the jump from where the last drag ended.
            if (_mbutton != mbutton)
            {

                _mbutton = mbutton;
                if (_mbutton != 0)
                {
                    restart(mx, my);
                }
            }


            if (_mbutton != 0)
            {
                // dx and dy are only updated while a button is held. On release they keep their
                // last values.
                _update_mode = getMappedButtonState(_mbutton);
                _dx = _lastx - mx;
                _dy = _lasty - my;
            }
            else
            {
                _update_mode = UpdateMode.UpdateNone;
            }



            switch (_update_mode)
            {
                case UpdateMode.UpdateRotation:
                    {
                        if (!_rotation)
                        {
                            _update_mode = UpdateMode.UpdateNone;
                            break;
                        }


                        if (_rotational_mode == RotationalMode.FixedAxis)
                        {

                            // The axis is perpendicular to the drag and the angle grows with the
                            // drag length. Example: a drag of length 0.1 turns by 2 × asin(0.1) ≈
                            // 0.2 rad. Math.Asin yields NaN above 1, so deltas are expected in
                            // normalized units. _rscale is not applied in this mode.
                            double len = Math.Sqrt((_dy * _dy) + (_dx * _dx));

                            if (len != 0)
                            {
                                if (_orientation == Orientation.Y_UP)
                                {
                                    R.postMult(Matrix.rotate(2 * Math.Asin(len),
                                                           _dy, -_dx, 0.0));
                                }
                                else if (_orientation == Orientation.Z_UP)
                                {
                                    // For Z_UP the horizontal-drag term goes on the z axis instead
                                    // of y.
                                    R.postMult(Matrix.rotate(2 * Math.Asin(len),
                                    _dy, 0.0, -_dx));
                                }

                            }
                        }
                        else if (_rotational_mode == RotationalMode.Spherical)
                        {
                            double rot, rot2;
                            // Both mouse points are placed on a unit sphere, with x and y scaled
                            // to ±90° for inputs in -1..1. _lastx - _dx equals the current mx, so
                            // npos is the new point and spos the previous one.
                            rot = -(_lastx - _dx) * deg2rad(90);
                            rot2 = (_lasty - _dy) * deg2rad(90);
                            Vec3 npos = new Vec3(Math.Cos(rot2) * -Math.Sin(rot),
                                   Math.Sin(rot2),
                                   Math.Cos(rot2) * Math.Cos(rot));

                            rot = -_lastx * deg2rad(90);
                            rot2 = _lasty * deg2rad(90);
                            Vec3 spos = new Vec3(Math.Cos(rot2) * -Math.Sin(rot),
                                   Math.Sin(rot2),
                                   Math.Cos(rot2) * Math.Cos(rot));

                            // The cross product of two unit vectors has length equal to the sine
                            // of the angle between them. Example: moving x from 0 to 0.1 at y 0
                            // gives spos (0, 0, 1), npos (0.156, 0, 0.988) and axis (0, 0.156, 0),
                            // a turn of about 0.156 rad around y.
                            Vec3 axis = spos.cross(npos);
                            double angle = Math.Sin(axis.length());

                            // Tiny moves are skipped, which also keeps normalize() away from a
                            // near-zero axis.
                            if (angle > 0.0001)
                            {

                                axis.normalize();

                                if (_orientation == Orientation.Z_UP)
                                {
                                    Matrix org = new Matrix();
                                    org.makeRotate(Math.PI / 2, 1, 0, 0);
                                    axis = org.preMult(axis);
                                }

                                // The rotation scale affects only spherical mode.
                                angle *= _rscale;

                                R.postMult(Matrix.rotate(angle, axis));
                            }

                        }


                        // The operation is applied first. The mode stays set only if its throw bit
                        // is on.
                        if ((_throw_mode & ThrowMode.ThrowRotation) == 0)
                        {
                            _update_mode = UpdateMode.UpdateNone;
                        }

                        break;
                    }

                case UpdateMode.UpdatePan:
                    {
                        if (!_panning)
                        {
                            _update_mode = UpdateMode.UpdateNone;
                            break;
                        }

                        // Same steps as pan(), with the mouse deltas as the amounts.
                        Vec3 v = new Vec3(_dx * _scale, _dy * _scale, 0);

                        if (_orientation == Orientation.Z_UP)
                        {
                            Matrix org = new Matrix();
                            org.makeRotate(Math.PI / 2, 1, 0, 0);

                            Vec3 vp = org.preMult(v);
                            v.setvals(vp.x(), vp.y(), vp.z());
                        }

                        if (_transform_order == TransformOrder.TranslateRotate)
                        {
                            Matrix Ri = new Matrix();
                            Ri.invert(R);
                            Vec3 vp = Ri.preMult(v);
                            v.setvals(vp.x(), vp.y(), vp.z());
                        }


                        double vt = T.getval(3, 0);
                        vt -= v.x() / S.getval(0, 0);
                        T._mat[3, 0] = vt;

                        vt = T.getval(3, 1);
                        vt -= v.y() / S.getval(1, 1);
                        T._mat[3, 1] = vt;

                        vt = T.getval(3, 2);
                        vt -= v.z() / S.getval(2, 2);
                        T._mat[3, 2] = vt;


                        if ((_throw_mode & ThrowMode.ThrowPan) == 0)
                        {
                            _update_mode = UpdateMode.UpdateNone;
                        }
                        break;
                    }

                case UpdateMode.UpdateDistance:
                    {
                        if (!_distancing)
                        {
                            _update_mode = UpdateMode.UpdateNone;
                            break;
                        }

                        // The zoom step scales with the pan scale. Example: dy 0.05 with _scale
                        // 3.93 changes the distance by 1.96.
                        _distance -= _dy * _scale * 10;

                        // Without a minimum the distance can pass zero. updateScale then takes its
                        // absolute value.
                        if (_min_distance_is_set && _distance < _min_distance)
                            _distance = _min_distance;
                        _distance_has_changed = true;

                        // Recomputed from the new distance so that pan speed follows the zoom.
                        if (_auto_scale)
                            updateScale();

                        if ((_throw_mode & ThrowMode.ThrowDistance) == 0)
                            _update_mode = UpdateMode.UpdateNone;
                        break;
                    }
            }



            // Advanced only while a button is held. After release the old position is kept until
            // restart().
            if (_mbutton != 0)
            {
                _lastx = mx;
                _lasty = my;
            }

            // Runs after the switch, so the small motion is already applied and only the mode is
            // cleared.
            if ((Math.Abs(_dx) < _throwThreshold) && (Math.Abs(_dy) < _throwThreshold)) 
                _update_mode = UpdateMode.UpdateNone;

            // TX is rebuilt on every event, including button release.
            update();
        }
        ////////////////////////////////////////////////////////////////////////
        //void update()
        //
        //		PURPOSE : Update the transformation matrix based on current settings.
        //
        ///////////////////////////////////////////////////////////////////////
        public void update()
        {

            // D moves the camera back by the distance: along -z in Y_UP, or along +y in Z_UP,
            // where the quarter turn in O follows.
            Matrix D = new Matrix();
            D.makeIdentity();
            if (_orientation == Orientation.Y_UP)
            {
                D.makeTranslate(0.0, 0.0, -_distance);
            }
            else if (_orientation == Orientation.Z_UP)
            {
                D.makeTranslate(0.0, _distance, 0.0);
            }

            if (_computeOrientation)
            {
                // TranslateRotate puts T outermost in the preMult chain and RotateTranslate puts R
                // outermost. D and O are multiplied first, and S always sits between T and R.
                if (_transform_order == TransformOrder.TranslateRotate)
                {
                    TX.mult(D, O);
                    TX.preMult(R);
                    TX.preMult(S);
                    TX.preMult(T);
                }
                else if (_transform_order == TransformOrder.RotateTranslate)
                {
                    TX.mult(D, O);
                    TX.preMult(T);
                    TX.preMult(S);
                    TX.preMult(R);
                }
            }
            else
            {
                // Without computed orientation O is left out and D is paired directly with R or T,
                // so the caller's matrices must already carry the up axis.
                if (_transform_order == TransformOrder.TranslateRotate)
                {
                    TX.mult(R, D);
                    TX.preMult(S);
                    TX.preMult(T);
                }
                else if (_transform_order == TransformOrder.RotateTranslate)
                {
                    TX.mult(T, D);
                    TX.preMult(S);
                    TX.preMult(R);
                }
            }
        }


        ////////////////////////////////////////////////////////////////////////
        //void restart(float mx, float my)
        //
        //		PURPOSE : Restart tracking from the specified input location. This
        //		is called at the beginning of an interaction. (when a button-down
        //		occurs or when the mode is changed)
        //
        ///////////////////////////////////////////////////////////////////////
        public void restart(float mx, float my)
        {

            // Only the reference point moves. The matrices are untouched.
            _lastx = mx;
            _lasty = my;

        }
        ////////////////////////////////////////////////////////////////////////
        //void reset()
        //
        //		PURPOSE : Abandon any change of transformation matrix that has occurred
        //		as a result of an interaction. (fall back to reference matrix)
        //
        ///////////////////////////////////////////////////////////////////////
        public void reset()
        {


            // Falls back to the reference T, R and distance, and clears the button so that the
            // next press goes through restart().
            T.setvals(Tr.ptr());
            R.setvals(Rr.ptr());
            _distance = _distance_ref;
            _distance_has_changed = true;

            _mbutton = 0;
            _update_mode = UpdateMode.UpdateNone;
            _dx = 0.0;
            _dy = 0.0;
            restart(0, 0);

            // The distance has jumped back to the reference, so the pan scale is recomputed before
            // TX.
            if (_auto_scale)
            {
                updateScale();
            }

            update();
        }


        ////////////////////////////////////////////////////////////////////////
        //void enableRotation()
        //
        //		PURPOSE : Enables mouse input for rotation operations.
        //
        ///////////////////////////////////////////////////////////////////////
        public void enableRotation()
        {
            // The enable flags gate only mouse input in input(). translate, rotate, pan, scale and
            // addDistance still act.
            _rotation = true;
        }
        ////////////////////////////////////////////////////////////////////////
        //void disableRotation()
        //
        //		PURPOSE : Disables mouse input for rotation operations.
        //
        ///////////////////////////////////////////////////////////////////////
        public void disableRotation()
        {
            _rotation = false;
        }
        ////////////////////////////////////////////////////////////////////////
        //bool isRotationEnabled()
        //
        //		PURPOSE : Returns the rotation flag.
        //
        ///////////////////////////////////////////////////////////////////////
        public bool isRotationEnabled()
        {
            return _rotation;
        }
        ////////////////////////////////////////////////////////////////////////
        //void enablePanning()
        //
        //		PURPOSE : Enables mouse input for panning operations.
        //
        ///////////////////////////////////////////////////////////////////////
        public void enablePanning()
        {
            _panning = true;
        }
        ////////////////////////////////////////////////////////////////////////
        //void disablePanning()
        //
        //		PURPOSE : Disables mouse input for panning operations.
        //
        ///////////////////////////////////////////////////////////////////////
        public void disablePanning()
        {
            _panning = false;
        }
        ////////////////////////////////////////////////////////////////////////
        //bool isPanningEnabled()
        //
        //		PURPOSE : Returns the panning flag.
        //
        ///////////////////////////////////////////////////////////////////////
        public bool isPanningEnabled()
        {
            return _panning;
        }
        ////////////////////////////////////////////////////////////////////////
        //void enableDistancing()
        //
        //		PURPOSE : Enables mouse input for distancing operations.
        //
        ///////////////////////////////////////////////////////////////////////
        public void enableDistancing()
        {
            _distancing = true;
        }
        ////////////////////////////////////////////////////////////////////////
        //void disableDistancing()
        //
        //		PURPOSE : Disables mouse input for distancing operations.
        //
        ///////////////////////////////////////////////////////////////////////
        public void disableDistancing()
        {
            _distancing = false;
        }
        ////////////////////////////////////////////////////////////////////////
        //bool isDistancingEnabled()
        //
        //		PURPOSE : Returns the distancing flag.
        //
        ///////////////////////////////////////////////////////////////////////
        public bool isDistancingEnabled()
        {
            return _distancing;
        }
        ////////////////////////////////////////////////////////////////////////
        //void enableAllTransforms()
        //
        //		PURPOSE : Enables transformation for rotation, panning, and
        //		distancing.
        //
        ///////////////////////////////////////////////////////////////////////
        public void enableAllTransforms()
        {
            _rotation = true;
            _panning = true;
            _distancing = true;
        }
        ////////////////////////////////////////////////////////////////////////
        //Matrix getMatrix()
        //
        //		PURPOSE : Returns the composite transformation matrix.
        //
        ///////////////////////////////////////////////////////////////////////
        public Matrix getMatrix()
        {
            // Reflects the state as of the last update(). The T, R and S setters and setMatrix do
            // not refresh it.
            return TX;
        }


    }
}
